/*
 * Keys services by the generic type argument, not the instance's runtime type: a service added as
 * Add<IBugSender> is found only by GetService<IBugSender>.
 */
using System;
using System.Collections.Generic;
using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RBim.AddIn.Services
{
    /// <summary>
    /// The services the application creates at start-up, one instance per service interface.
    /// </summary>
    public sealed class RevitServices : IRevitServices
    {
        private readonly Dictionary<Type, IRevitService> _services = new Dictionary<Type, IRevitService>();

        public RevitServices Add<T>(T service) where T : IRevitService
        {
            Guard.ThrowIf.Argument.IsNull(service, nameof(service));

            // Dictionary.Add throws ArgumentException when the same T is added twice.
            _services.Add(typeof(T), service);
            return this;
        }

        public T GetService<T>() where T : IRevitService
        {
            // A missing service fails here with its type name instead of returning null.
            if (!_services.TryGetValue(typeof(T), out var service))
                throw new InvalidOperationException($"No service {typeof(T).Name} is registered.");

            return (T)service;
        }
    }
}
