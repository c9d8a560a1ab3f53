/*
 * Every route method funnels into one of two SendAsync overloads. SendRequestAsync builds the URI
 * from BaseUrl, route and query, attaches any body and the Accept header, and returns once the
 * reply headers arrive. A status other than 200 goes to ThrowApiExceptionAsync before any body is
 * read. Typed replies then pass through the virtual ReadObjectResponseAsync, which reads JSON here
 * and which derived classes take over for binary, and a null result is rejected.
 * WrapApiExceptionsAsync maps ApiException and HttpRequestException to
 * CollaborationServerException for derived classes.
 */
using System.Globalization;
using System.Net.Http.Headers;
using System.Text;
using Galmeria.Collaboration.Server.Shared;
using Galmeria.Collaboration.VCS;
using Newtonsoft.Json;

namespace Galmeria.CollaborationClient.Implementation;

/// <summary>
/// The collaboration server's routes, one method per operation of its OpenAPI document and named by its
/// operationId, in the shape of an NSwag C# client. Lists of branches, commits and transactions travel in
/// <c>application/cwdatastream</c>, which the derived clients read and write; the rest is JSON.
/// A reply other than 200 throws <see cref="ApiException"/> (<see cref="ApiException{TResult}"/> with the
/// server's <see cref="ApiErrorDescription"/> where it sent one).
/// </summary>
internal class CollaborationHttpClient
{
    /// <summary>
    /// Serves as the Accept header on the list routes and as the Content-Type of every stream body;
    /// only the branch, commit and transaction posts send streams.
    /// </summary>
    private const string DataStreamMediaType = "application/cwdatastream";

    /// <summary>
    /// Injected and never disposed here; only the per-request messages are disposed.
    /// </summary>
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Built once on the first JSON read and shared by all later reads.
    /// </summary>
    private readonly Lazy<JsonSerializerSettings> _settings;
    private string _baseUrl = string.Empty;

    public CollaborationHttpClient(string baseUrl, HttpClient httpClient)
    {
        // A null client throws at once; a null baseUrl is allowed and becomes empty.
        Guard.ThrowIf.Argument.IsNull(httpClient, nameof(httpClient));

        // Assigned through the setter so that the constructor's value gets the same trailing-slash
        // rule.
        BaseUrl = baseUrl;
        _httpClient = httpClient;
        _settings = new Lazy<JsonSerializerSettings>(CreateSerializerSettings);
    }

    public string BaseUrl
    {
        get => _baseUrl;
        set
        {
            _baseUrl = value ?? string.Empty;

            // Routes are appended by plain concatenation in SendRequestAsync, so without the slash
            // a base ending in "srv" would yield "srvapi/Projects". A base that already ends in
            // "/" is left alone, and an empty one stays empty.
            if (!string.IsNullOrEmpty(_baseUrl) && !_baseUrl.EndsWith('/'))
                _baseUrl += '/';
        }
    }

    /// <summary>
    /// Protected so that a derived reader can deserialize with the same converters.
    /// </summary>
    protected JsonSerializerSettings JsonSerializerSettings => _settings.Value;

    private static JsonSerializerSettings CreateSerializerSettings()
    {
        var settings = new JsonSerializerSettings();

        // The server's lists are read as IReadOnlyList<T>, which Newtonsoft.Json cannot build by itself.
        settings.Converters.Add(new ReadonlyListJsonConverter());

        return settings;
    }

    public Task<IReadOnlyList<string>> Projects_GetAsync(CancellationToken cancellationToken)
        => SendAsync<IReadOnlyList<string>>(HttpMethod.Get, "api/Projects", null, null, "application/json", cancellationToken);

    /// <summary>
    /// The name travels in the query string; the request has no stream body, so SendRequestAsync
    /// gives it an empty one.
    /// </summary>
    public Task Projects_PostAsync(string name, CancellationToken cancellationToken)
        => SendAsync(HttpMethod.Post, "api/Projects", Query(("name", name)), null, "application/json", cancellationToken);

    /// <summary>
    /// Asks for the binary stream type; the base ReadObjectResponseAsync reads only JSON, so
    /// decoding this reply depends on a derived override.
    /// </summary>
    public Task<IReadOnlyList<Branch>> Branches_GetAsync(string project, CancellationToken cancellationToken)
        => SendAsync<IReadOnlyList<Branch>>(HttpMethod.Get, "api/Branches", Query(("project", project)), null, DataStreamMediaType, cancellationToken);

    /// <summary>
    /// The stream becomes the request content and is disposed with the request once the reply
    /// headers arrive, so it cannot be reused afterwards.
    /// </summary>
    public Task Branches_PostAsync(string project, Stream branches, CancellationToken cancellationToken)
        => SendAsync(HttpMethod.Post, "api/Branches", Query(("project", project)), branches, DataStreamMediaType, cancellationToken);

    public Task<IReadOnlyList<Commit>> Commits_GetAsync(string project, CancellationToken cancellationToken)
        => SendAsync<IReadOnlyList<Commit>>(HttpMethod.Get, "api/Commits", Query(("project", project)), null, DataStreamMediaType, cancellationToken);

    public Task Commits_PostAsync(string project, Stream commits, CancellationToken cancellationToken)
        => SendAsync(HttpMethod.Post, "api/Commits", Query(("project", project)), commits, DataStreamMediaType, cancellationToken);

    /// <summary>
    /// Each id becomes its own ids query parameter; an empty sequence sends only the project.
    /// </summary>
    public Task<IReadOnlyList<Transaction>> Transactions_GetAsync(string project, IEnumerable<Guid> ids, CancellationToken cancellationToken)
        => SendAsync<IReadOnlyList<Transaction>>(HttpMethod.Get, "api/Transactions", Query(("project", project), ids), null, DataStreamMediaType, cancellationToken);

    /// <summary>
    /// Uses the same id query as Transactions_GetAsync, but the sizes come back as JSON.
    /// </summary>
    public Task<IReadOnlyList<long>> Transactions_GetSizesAsync(string project, IEnumerable<Guid> ids, CancellationToken cancellationToken)
        => SendAsync<IReadOnlyList<long>>(HttpMethod.Get, "api/Transactions/GetSizes", Query(("project", project), ids), null, "application/json", cancellationToken);

    public Task Transactions_PostAsync(string project, Stream transactions, CancellationToken cancellationToken)
        => SendAsync(HttpMethod.Post, "api/Transactions", Query(("project", project)), transactions, DataStreamMediaType, cancellationToken);

    /// <summary>
    /// Builds the query with its leading "?": ("project", "a b") plus two ids gives
    /// "?project=a%20b&amp;ids=&lt;first&gt;&amp;ids=&lt;second&gt;".
    /// </summary>
    private static string Query((string Name, string Value) parameter, IEnumerable<Guid>? ids = null)
    {
        // A null value throws and names the parameter by its query name.
        Guard.ThrowIf.Argument.IsNull(parameter.Value, parameter.Name);

        var query = new StringBuilder("?");
        query.Append(Uri.EscapeDataString(parameter.Name)).Append('=').Append(Uri.EscapeDataString(parameter.Value));

        if (ids is not null)
        {
            foreach (var id in ids)
                query.Append("&ids=").Append(id.ToString("D", CultureInfo.InvariantCulture));
        }

        return query.ToString();
    }

    /// <summary>
    /// For routes with no result, the reply body is never read on success, and the response is
    /// disposed on return.
    /// </summary>
    private async Task SendAsync(HttpMethod method, string route, string? query, Stream? body, string accept, CancellationToken cancellationToken)
    {
        using var response = await SendRequestAsync(method, route, query, body, accept, cancellationToken).ConfigureAwait(false);

        // Only exactly 200 counts as success, so 201 or 204 also throw.
        if ((int)response.StatusCode != 200)
            await ThrowApiExceptionAsync(response, cancellationToken).ConfigureAwait(false);
    }

    private async Task<T> SendAsync<T>(HttpMethod method, string route, string? query, Stream? body, string accept, CancellationToken cancellationToken)
    {
        using var response = await SendRequestAsync(method, route, query, body, accept, cancellationToken).ConfigureAwait(false);

        if ((int)response.StatusCode != 200)
            await ThrowApiExceptionAsync(response, cancellationToken).ConfigureAwait(false);

        // Reached only on 200, so the body is read after the status check; an override can decode
        // binary here.
        var objectResponse = await ReadObjectResponseAsync<T>(response, GetHeaders(response), cancellationToken).ConfigureAwait(false);

        // A JSON body of null, or an override that returns no object, ends here instead of
        // returning null to the caller.
        if (objectResponse.Object is null)
            throw new ApiException("Response was null which was not expected.", (int)response.StatusCode, objectResponse.Text, GetHeaders(response), null);

        return objectResponse.Object;
    }

    private async Task<HttpResponseMessage> SendRequestAsync(HttpMethod method, string route, string? query, Stream? body, string accept, CancellationToken cancellationToken)
    {
        // The request is disposed when this method returns, taking its content and any posted
        // stream with it; the response is handed back undisposed, and each caller owns it. With an
        // empty BaseUrl the URI is relative, and the HttpClient's BaseAddress has to supply the
        // host.
        using var request = new HttpRequestMessage(method, new Uri(BaseUrl + route + query, UriKind.RelativeOrAbsolute));

        if (body is not null)
        {
            request.Content = new StreamContent(body);
            // Every posted stream is labelled with the data-stream type.
            request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(DataStreamMediaType);
        }
        else if (method == HttpMethod.Post)
        {
            // A POST with no stream still gets an empty body, so the request carries content
            // headers instead of none.
            request.Content = new StringContent(string.Empty);
        }

        // Chooses the reply format; error replies are read by their own Content-Type, not by this
        // header.
        request.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse(accept));

        // ResponseHeadersRead returns before the body is buffered, which is why callers keep the
        // response alive with using until they have read it.
        return await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Reads the server's <see cref="ApiErrorDescription"/> where the reply holds one and throws it with
    /// the status code.
    /// </summary>
    private async Task ThrowApiExceptionAsync(HttpResponseMessage response, CancellationToken cancellationToken)
    {
        var status = (int)response.StatusCode;
        var headers = GetHeaders(response);
        // Stays null unless the body holds a readable error description.
        ApiErrorDescription? error = null;

        // An unknown length, as with a chunked reply, still tries the read; only a length known to
        // be zero skips it.
        if (response.Content.Headers.ContentLength != 0)
        {
            try
            {
                // A JSON reply (the project routes) is read here; a binary one by the derived client.
                var readTask = response.Content.Headers.ContentType?.MediaType == "application/json"
                    ? ReadJsonResponseAsync<ApiErrorDescription>(response, headers, cancellationToken)
                    : ReadObjectResponseAsync<ApiErrorDescription>(response, headers, cancellationToken);

                error = (await readTask.ConfigureAwait(false)).Object;
            }
            catch (Exception exception) when (exception is ApiException or JsonException or IOException or EndOfStreamException)
            {
                error = null;
            }
        }

        // The server's message becomes the exception message; the raw text is empty because the
        // body has already been consumed.
        if (error is not null)
            throw new ApiException<ApiErrorDescription>(error.Message, status, string.Empty, headers, error, null);

        // For example, a 404 with no readable body gives "The HTTP status code of the response was
        // not expected (404)."
        throw new ApiException("The HTTP status code of the response was not expected (" + status + ").", status, string.Empty, headers, null);
    }

    /// <summary>
    /// Merges both header collections; a name present in both keeps the content header's value,
    /// since those are written second.
    /// </summary>
    private static IReadOnlyDictionary<string, IEnumerable<string>> GetHeaders(HttpResponseMessage response)
    {
        var headers = new Dictionary<string, IEnumerable<string>>();

        foreach (var header in response.Headers)
            headers[header.Key] = header.Value;

        foreach (var header in response.Content.Headers)
            headers[header.Key] = header.Value;

        return headers;
    }

    /// <summary>
    /// Pairs the decoded object with the raw text so that a failure can report what the server
    /// sent.
    /// </summary>
    protected readonly struct ObjectResponseResult<T>
    {
        public ObjectResponseResult(T responseObject, string responseText)
        {
            Object = responseObject;
            Text = responseText;
        }

        public T Object { get; }

        public string Text { get; }
    }

    /// <summary>
    /// Reads a JSON reply (the derived clients read their binary replies themselves).
    /// </summary>
    protected virtual Task<ObjectResponseResult<T>> ReadObjectResponseAsync<T>(
        HttpResponseMessage response,
        IReadOnlyDictionary<string, IEnumerable<string>> headers,
        CancellationToken cancellationToken)
        => ReadJsonResponseAsync<T>(response, headers, cancellationToken);

    private async Task<ObjectResponseResult<T>> ReadJsonResponseAsync<T>(
        HttpResponseMessage response,
        IReadOnlyDictionary<string, IEnumerable<string>> headers,
        CancellationToken cancellationToken)
    {
        Guard.ThrowIf.Argument.IsNull(response, nameof(response));

        // The whole body is read as text first so that it can go into the ApiException if
        // deserialization fails.
        var responseText = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);

        try
        {
            // A body of "null" deserializes to null; SendAsync<T> rejects that, not this method.
            var typedBody = JsonConvert.DeserializeObject<T>(responseText, JsonSerializerSettings);

            return new ObjectResponseResult<T>(typedBody!, responseText);
        }
        catch (JsonException exception)
        {
            var message = "Could not deserialize the response body string as " + typeof(T).FullName + ".";
            // Inside ThrowApiExceptionAsync this exception is caught, so a malformed error body
            // only falls back to the generic status message.
            throw new ApiException(message, (int)response.StatusCode, responseText, headers, exception);
        }
    }

    /// <summary>
    /// Runs a request and turns a refused or failed request into <see cref="CollaborationServerException"/>
    /// with the server's message.
    /// </summary>
    protected static async Task WrapApiExceptionsAsync(Func<Task> request)
    {
        // A null delegate throws before any request is made.
        Guard.ThrowIf.Argument.IsNull(request, nameof(request));

        try
        {
            await request().ConfigureAwait(false);
        }
        catch (ApiException exception)
        {
            // Keeps the status code and the message, which is the server's own text when
            // ThrowApiExceptionAsync found a description.
            throw new CollaborationServerException(exception.StatusCode, exception.Message, exception);
        }
        catch (HttpRequestException exception)
        {
            // No reply reached the client, so the status is 0; cancellation and HttpClient
            // timeouts are not HttpRequestException and pass through unwrapped.
            throw new CollaborationServerException(0, exception.Message, exception);
        }
    }

    /// <summary>
    /// Same mapping as the void overload, but it returns the request's result.
    /// </summary>
    protected static async Task<T> WrapApiExceptionsAsync<T>(Func<Task<T>> request)
    {
        Guard.ThrowIf.Argument.IsNull(request, nameof(request));

        try
        {
            return await request().ConfigureAwait(false);
        }
        catch (ApiException exception)
        {
            throw new CollaborationServerException(exception.StatusCode, exception.Message, exception);
        }
        catch (HttpRequestException exception)
        {
            throw new CollaborationServerException(0, exception.Message, exception);
        }
    }
}

/// <summary>
/// A reply of the collaboration server other than the expected one.
/// </summary>
internal class ApiException : Exception
{
    /// <summary>
    /// Response holds the raw body text where it was read, and is empty for status errors raised by
    /// ThrowApiExceptionAsync.
    /// </summary>
    public ApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, Exception? innerException)
        : base(message, innerException)
    {
        StatusCode = statusCode;
        Response = response;
        Headers = headers;
    }

    public int StatusCode { get; }

    public string Response { get; }

    public IReadOnlyDictionary<string, IEnumerable<string>> Headers { get; }
}

/// <summary>
/// Carries the server's decoded error as Result; ThrowApiExceptionAsync creates it with
/// ApiErrorDescription.
/// </summary>
internal sealed class ApiException<TResult> : ApiException
{
    public ApiException(string message, int statusCode, string response, IReadOnlyDictionary<string, IEnumerable<string>> headers, TResult result, Exception? innerException)
        : base(message, statusCode, response, headers, innerException)
    {
        Result = result;
    }

    public TResult Result { get; }
}
