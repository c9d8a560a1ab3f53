namespace Galmeria.CommonValueObjects;

/// <summary>
/// A path to a file together with the kinds of file it may point to.
/// </summary>
public sealed record FilePath
{
    public static readonly FilePath Empty = new(string.Empty, FileExtensions.Any);

    public FilePath(string fullPath, FileExtensions extensions)
    {
        Guard.ThrowIf.Argument.IsNull(fullPath);

        FullPath = fullPath;
        Extensions = extensions;
    }

    public string FullPath { get; }

    public FileExtensions Extensions { get; }

    public override string ToString() => FullPath;
}
