namespace Galmeria.Interceptors
{
    /// <summary>
    /// Names the call-logging interceptor (the CallLoggerFor* proxies) in
    /// <see cref="InterceptorCallIgnoredForAttribute"/>.
    /// </summary>
    public static class CallLoggerInterceptor
    {
    }
}
