/*
 * Turns space connection points found in the repository into ConnectionPointInstance values. Each
 * value pairs ConnectionPointParameters, built from the instance's transformation matrix and its
 * ISpaceConnectionPoint facade, with the facade's family id. Candidates come from a product's
 * composition, or from a product instance itself followed by its composition, and each one is kept
 * only if the caller's predicate accepts its parameters and family id. The get methods pass a
 * predicate that accepts everything, while the try methods return the first accepted point.
 * Composition results come lazily from an iterator, so reads through readAccess happen while the
 * caller enumerates, and readAccess has to stay usable until then.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.SpaceModel
{
    /// <inheritdoc cref="IConcurrentConnectionPointInstanceFromRepositoryProvider"/>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    public sealed class ConcurrentConnectionPointInstanceFromRepositoryProvider : IConcurrentConnectionPointInstanceFromRepositoryProvider
    {
        /// <summary>
        /// Supplies the transformation matrix of each candidate by instance id; it is called once
        /// for each candidate that has the space connection point facade.
        /// </summary>
        private readonly IConcurrentProductInstanceTransformationProvider _productInstanceTransformationProvider;


        /// <summary>
        /// Creates new instance of concurrent connection point instance from repository provider
        /// </summary>
        /// <param name="productInstanceTransformationProvider">Transformation provider</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="productInstanceTransformationProvider"/> argument is null
        /// </exception>
        public ConcurrentConnectionPointInstanceFromRepositoryProvider(IConcurrentProductInstanceTransformationProvider productInstanceTransformationProvider)
        {
            _productInstanceTransformationProvider = productInstanceTransformationProvider ?? throw new ArgumentNullException(nameof(productInstanceTransformationProvider));
        }


        /// <inheritdoc cref="IConcurrentConnectionPointInstanceFromRepositoryProvider.GetConnectionPointsOfProductInstance"/>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="productInstance"/> or <paramref name="readAccess"/> argument is null
        /// </exception>
        public IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProductInstance(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance)
        {
            if (productInstance is null)
                throw new ArgumentNullException(nameof(productInstance));
            if(readAccess is null)
                throw new ArgumentNullException(nameof(readAccess));

            // Arguments are checked here rather than in the private iterator, so a null throws at
            // call time instead of at first enumeration. The instance's own point is evaluated
            // right away inside the helper, while the composition part waits for enumeration.
            return GetConnectionPointsOfProductInstanceByPredicate(readAccess, productInstance, (_, _) => true);
        }

        /// <inheritdoc cref="IConcurrentConnectionPointInstanceFromRepositoryProvider.GetConnectionPointsOfProduct"/>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="product"/> or <paramref name="readAccess"/> argument is null
        /// </exception>
        public IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProduct(IRepositoryReadAccess readAccess, IReadOnlyProduct product)
        {
            if (readAccess is null)
                throw new ArgumentNullException(nameof(readAccess));
            if (product is null)
                throw new ArgumentNullException(nameof(product));

            // A product yields only its composition's points; unlike the product instance variant,
            // no self point is prepended.
            return GetConnectionPointOfProductInstanceComposition(readAccess, product, (_, _) => true);
        }

        /// <inheritdoc cref="IConcurrentConnectionPointInstanceFromRepositoryProvider.TryGetConnectionPointOfProductInstanceByPredicate"/>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="productInstance"/>, <paramref name="readAccess"/> or <paramref name="predicate"/> argument is null
        /// </exception>
        public bool TryGetConnectionPointOfProductInstanceByPredicate(
            IRepositoryReadAccess readAccess,
            IReadOnlyProductInstance productInstance,
            Func<ConnectionPointParameters, FamilyId, bool> predicate, 
            [MaybeNullWhen(false)] out ConnectionPointInstance connectionPoint)
        {
            if (readAccess is null)
                throw new ArgumentNullException(nameof(readAccess));
            if (productInstance is null)
                throw new ArgumentNullException(nameof(productInstance));
            if (predicate is null)
                throw new ArgumentNullException(nameof(predicate));

            // FirstOrDefault stops the iterator at the first accepted point, so later composition
            // members are neither read nor tested. The instance's own point, computed eagerly, is
            // always tested first and wins when it is accepted.
            connectionPoint = GetConnectionPointsOfProductInstanceByPredicate(readAccess, productInstance, predicate).FirstOrDefault();

            // The helper returns null for ConnectionPointInstance, so it is a reference type here,
            // and null from FirstOrDefault means that no candidate existed or none passed the
            // predicate.
            return connectionPoint is not null;
        }

        /// <inheritdoc cref="IConcurrentConnectionPointInstanceFromRepositoryProvider.TryGetConnectionPointOfProductByPredicate"/>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="product"/>, <paramref name="readAccess"/> or <paramref name="predicate"/> argument is null
        /// </exception>
        public bool TryGetConnectionPointOfProductByPredicate(
            IRepositoryReadAccess readAccess,
            IReadOnlyProduct product,
            Func<ConnectionPointParameters, FamilyId, bool> predicate, 
            [MaybeNullWhen(false)] out ConnectionPointInstance connectionPoint)
        {
            if (readAccess is null)
                throw new ArgumentNullException(nameof(readAccess));
            if (product is null)
                throw new ArgumentNullException(nameof(product));
            if (predicate is null)
                throw new ArgumentNullException(nameof(predicate));

            // The result is the first accepted point in the order in which the composition yields
            // its space connection point instances; an empty composition gives false with a null
            // out value.
            connectionPoint = GetConnectionPointOfProductInstanceComposition(readAccess, product, predicate).FirstOrDefault();

            return connectionPoint is not null;
        }

        /// <summary>
        /// Combines the instance's own connection point, if it has one and it passes the predicate,
        /// with the points of its composition. Prepend puts the own point first, so a consumer
        /// taking the first element sees it before any composition member.
        /// </summary>
        private IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProductInstanceByPredicate(
            IRepositoryReadAccess readAccess,
            IReadOnlyProductInstance productInstance,
            Func<ConnectionPointParameters, FamilyId, bool> predicate)
        {
            var connectionPoints = GetConnectionPointOfProductInstanceComposition(readAccess, productInstance, predicate);

            // Runs immediately, not deferred: its repository read and predicate call happen when
            // this method is called, even if the result is never enumerated.
            var selfConnectionPoint = GetConnectionPointOfInstance(readAccess, productInstance, predicate);
            if (selfConnectionPoint is not null)
            {
                connectionPoints = connectionPoints.Prepend(selfConnectionPoint);
            }

            return connectionPoints;
        }

        private IEnumerable<ConnectionPointInstance> GetConnectionPointOfProductInstanceComposition(
            IRepositoryReadAccess readAccess, 
            IReadOnlyProductInstanceComposition productInstanceComposition,
            Func<ConnectionPointParameters, FamilyId, bool> predicate)
        {
            // Members are requested by the ISpaceConnectionPoint family, but each one is still
            // checked for the facade below and skipped if it lacks it.
            var connectionPointInstances = productInstanceComposition.GetInstancesOfFamily<ISpaceConnectionPoint>(true);
            // Because this is an iterator, the loop body runs only as the caller enumerates, one
            // member at a time, and it runs again on every new enumeration.
            foreach (var connectionPointInstance in connectionPointInstances)
            {
                var connectionPoint = GetConnectionPointOfInstance(readAccess, connectionPointInstance, predicate);
                if (connectionPoint is not null)
                {
                    yield return connectionPoint;
                }
            }
        }

        private ConnectionPointInstance? GetConnectionPointOfInstance(
            IRepositoryReadAccess readAccess, 
            IReadOnlyProductInstance productInstance,
            Func<ConnectionPointParameters, FamilyId, bool> predicate)
        {
            // An instance without the facade yields null, which every caller treats as "not a
            // connection point" and skips.
            if(!productInstance.TryGetPredefinedFacade<ISpaceConnectionPoint>(out var spaceConnectionPoint))
                return null;

            // With the provider in this document, this is the product of the matrices along the
            // instance's whole context chain, not just the instance's own transformation.
            var transformationMatrix = _productInstanceTransformationProvider.GetProductInstanceTransformation(readAccess, productInstance.Id);

            var connectionPointParameters = new ConnectionPointParameters(transformationMatrix, spaceConnectionPoint);
            // The predicate sees the parameters and family id before any ConnectionPointInstance
            // is built; an exception it throws propagates to whoever is calling or enumerating.
            var result = predicate(connectionPointParameters, spaceConnectionPoint.FamilyId);

            if (!result)
                return null;

            // Built from the same parameters the predicate accepted, so the returned point carries
            // exactly the tested values.
            return new ConnectionPointInstance(connectionPointParameters, spaceConnectionPoint.FamilyId);
        }
    }
}
