namespace Galmeria.CommonValueObjects;

/// <summary>
/// A URL kept as text; an empty text is the empty URL.
/// </summary>
public sealed record UrlString
{
    public static readonly UrlString Empty = new(string.Empty);

    private UrlString(string url)
    {
        Url = url;
    }

    public string Url { get; }

    /// <summary>
    /// Throws when the text is neither empty nor a well-formed URL.
    /// </summary>
    public static UrlString CreateOrThrow(string url)
    {
        Guard.ThrowIf.Argument.IsNull(url);

        if (url.Length != 0 && !Uri.IsWellFormedUriString(url, UriKind.RelativeOrAbsolute))
        {
            throw new ArgumentException($"\"{url}\" is not a well-formed URL", nameof(url));
        }

        return new UrlString(url);
    }

    public override string ToString() => Url;
}
