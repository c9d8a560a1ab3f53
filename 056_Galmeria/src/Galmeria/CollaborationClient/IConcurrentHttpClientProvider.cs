namespace Galmeria.CollaborationClient;

/// <summary>
/// The HTTP client that the collaboration clients share.
/// </summary>
public interface IConcurrentHttpClientProvider
{
    HttpClient Provide();
}
