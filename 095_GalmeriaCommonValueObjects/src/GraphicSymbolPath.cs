namespace Galmeria.CommonValueObjects;

/// <summary>
/// The path of a graphic symbol in the graphic symbol library.
/// </summary>
public sealed record GraphicSymbolPath
{
    public static readonly GraphicSymbolPath Empty = new(string.Empty);

    public GraphicSymbolPath(string path)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        Path = path;
    }

    public string Path { get; }

    /// <summary>
    /// The last part of the path, after its last slash or backslash.
    /// </summary>
    public string Filename => Path[(Path.LastIndexOfAny(['/', '\\']) + 1)..];

    public override string ToString() => Path;
}
