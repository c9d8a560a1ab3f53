using System;

namespace Galmeria.Interceptors
{
    /// <summary>
    /// On a service method: the interceptor of the given type (e.g. <see cref="CallLoggerInterceptor"/>)
    /// does not intercept calls of this method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public sealed class InterceptorCallIgnoredForAttribute : Attribute
    {
        public InterceptorCallIgnoredForAttribute(Type interceptorType) => InterceptorType = interceptorType;

        public Type InterceptorType { get; }
    }
}
