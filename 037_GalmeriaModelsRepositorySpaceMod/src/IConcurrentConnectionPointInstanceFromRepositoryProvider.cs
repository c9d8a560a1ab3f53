using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.SpaceModel
{
    /// <summary>
    /// Provides concurrent connection point instances from repository
    /// </summary>
    [InterceptorProxyClass]
    public interface IConcurrentConnectionPointInstanceFromRepositoryProvider
    {
        /// <summary>
        /// Gets connection points of a product instance
        /// </summary>
        /// <param name="readAccess">Repository read access</param>
        /// <param name="productInstance">Product instance from which to get connection points</param>
        /// <returns>Collection of connection points of a product instance</returns>
        IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProductInstance(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance);

        /// <summary>
        /// Gets connection points of a product
        /// </summary>
        /// <param name="readAccess">Repository read access</param>
        /// <param name="product">Product from which to get connection points</param>
        /// <returns>Collection of connection points of a product</returns>
        IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProduct(IRepositoryReadAccess readAccess, IReadOnlyProduct product);

        /// <summary>
        /// Tries to get first accepted connection points of a product instance by predicate
        /// </summary>
        /// <param name="readAccess">Repository read access</param>
        /// <param name="productInstance">Product instance from which to get connection points</param>
        /// <param name="predicate">A function to test each connection point, taking connection point parameters and family id as parameters, and returning true if the connection point match the criteria; otherwise, false</param>
        /// <param name="connectionPoint">if operation is successfully completed, contains connection point which match the criteria; otherwise null</param>
        /// <returns>true is operation is successfully completed, otherwise false</returns>
        [InterceptorCallIgnoredFor(typeof(CallLoggerInterceptor))]
        bool TryGetConnectionPointOfProductInstanceByPredicate(
            IRepositoryReadAccess readAccess,
            IReadOnlyProductInstance productInstance,
            Func<ConnectionPointParameters, FamilyId, bool> predicate,
            [MaybeNullWhen(false)] out ConnectionPointInstance connectionPoint);

        /// <summary>
        /// Tries to get first accepted connection points of a product instance by predicate
        /// </summary>
        /// <param name="readAccess">Repository read access</param>
        /// <param name="product">Product from which to get connection points</param>
        /// <param name="predicate">A function to test each connection point, taking connection point parameters and family id as parameters, and returning true if the connection point match the criteria; otherwise, false</param>
        /// <param name="connectionPoint">if operation is successfully completed, contains connection point which match the criteria; otherwise null</param>
        /// <returns>true is operation is successfully completed, otherwise false</returns>
        [InterceptorCallIgnoredFor(typeof(CallLoggerInterceptor))]
        bool TryGetConnectionPointOfProductByPredicate(
            IRepositoryReadAccess readAccess,
            IReadOnlyProduct product,
            Func<ConnectionPointParameters, FamilyId, bool> predicate,
            [MaybeNullWhen(false)] out ConnectionPointInstance connectionPoint);
    }
}
