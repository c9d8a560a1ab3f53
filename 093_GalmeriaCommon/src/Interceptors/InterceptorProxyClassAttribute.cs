using System;

namespace Galmeria.Interceptors
{
    /// <summary>
    /// Marks a generated proxy class (CallLoggerFor*, GuardFromConcurrentDisposeFor*) that wraps a service
    /// and implements its interface(s). The type scanner leaves such classes out of the registrations;
    /// <see cref="TypeOfProxyTarget"/> names the interface the proxy stands for (one attribute per interface).
    /// On a service interface it asks for such a proxy.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true, Inherited = false)]
    public sealed class InterceptorProxyClassAttribute : Attribute
    {
        public InterceptorProxyClassAttribute()
        {
        }

        public InterceptorProxyClassAttribute(Type typeOfProxyTarget) => TypeOfProxyTarget = typeOfProxyTarget;

        public Type? TypeOfProxyTarget { get; set; }
    }
}
