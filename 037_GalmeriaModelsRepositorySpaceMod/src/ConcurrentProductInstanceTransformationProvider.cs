/*
 * Computes values for a product instance by walking its id through the context chain: first the
 * given id, then each id returned by GetBottomInstanceId, until one has an empty context. A single
 * generic fold visits each id, looks up the instance through the read access, and passes it with
 * the injected transformer to an aggregating function. Ids with no instance in the repository are
 * skipped without stopping the walk. The three public methods differ only in the seed and the
 * function, which build a product of transformation matrices, a list of transformation family ids,
 * or a list of transformation instance field ids.
 */
using System;
using System.Collections.Generic;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using TransformationFunc = System.Func<Galmeria.Common.ValueObjects.Common.TransformationMatrix, Galmeria.ModelsRepository.Products.IReadOnlyProductInstance, Galmeria.ModelsRepository.Products.IConcurrentProductInstanceTransformer, Galmeria.Common.ValueObjects.Common.TransformationMatrix>;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ModelsRepository.SpaceModel
{
    /// <inheritdoc cref="IConcurrentProductInstanceTransformationProvider"/>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    public sealed class ConcurrentProductInstanceTransformationProvider: IConcurrentProductInstanceTransformationProvider
    {
        /// <summary>
        /// Shared by every aggregating function; it computes the per-instance matrix, family id or
        /// instance field id.
        /// </summary>
        private readonly IConcurrentProductInstanceTransformer _productInstanceTransformer;
        /// <summary>
        /// Creates a new instance of product instance transformation provider
        /// </summary>
        /// <param name="productInstanceTransformer">Product instance transformer</param>
        /// <exception cref="ArgumentNullException"><paramref name="productInstanceTransformer"/> argument is null</exception>
        public ConcurrentProductInstanceTransformationProvider(IConcurrentProductInstanceTransformer productInstanceTransformer)
        {
            _productInstanceTransformer = productInstanceTransformer ?? 
                throw new ArgumentNullException(nameof(productInstanceTransformer));
        }

        /// <inheritdoc cref="IConcurrentProductInstanceTransformationProvider.GetProductInstanceTransformation"/>
        /// <exception cref="ArgumentNullException"><paramref name="repositoryReadAccess"/> argument is null</exception>
        public TransformationMatrix GetProductInstanceTransformation(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId)
        {
            if(repositoryReadAccess is null)
                throw new ArgumentNullException(nameof(repositoryReadAccess));

            // Each step multiplies the visited instance's matrix on the left. For a walk over ids
            // a, b and c with matrices A, B and C, the value goes from Identity to A, then B * A,
            // then C * B * A. Swapping the operands would reverse that order, which matters
            // because matrix products depend on operand order.
            TransformationFunc aggregatingFunction = (previousMatrix, instance, transformer) => transformer.GetTransformationMatrix(instance) * previousMatrix;
            // Identity is the seed, so when no visited id resolves to an instance the result is
            // Identity.
            return AggregateResultToTopInstance(TransformationMatrix.Identity, aggregatingFunction, repositoryReadAccess, productInstanceId);
        }

        /// <inheritdoc cref="IConcurrentProductInstanceTransformationProvider.GetProductInstanceTransformationDependenciesFamilyIds"/>
        /// <exception cref="ArgumentNullException"><paramref name="repositoryReadAccess"/> argument is null</exception>
        public List<FamilyId> GetProductInstanceTransformationDependenciesFamilyIds(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId)
        {
            if (repositoryReadAccess is null)
                throw new ArgumentNullException(nameof(repositoryReadAccess));

            // The capacity RootPathId.Length + 1 only presizes the list; the list still grows if
            // the walk adds more entries.
            var initialValue = new List<FamilyId>(productInstanceId.ContextId.RootPathId.Length + 1);
            // The function appends to the same list it receives and returns it, so one list is
            // filled in walk order, starting with the family id of the given instance.
            Func<List<FamilyId>, IReadOnlyProductInstance, IConcurrentProductInstanceTransformer, List<FamilyId>> aggregatingFunction =
                (list, instance, transformer) => { list.Add(transformer.GetTransformationFamilyId(instance)); return list; };

            return AggregateResultToTopInstance(initialValue, aggregatingFunction, repositoryReadAccess, productInstanceId);
        }

        /// <inheritdoc cref="IConcurrentProductInstanceTransformationProvider.GetProductInstanceTransformationDependenciesInstanceFieldIds"/>
        /// <exception cref="ArgumentNullException"><paramref name="repositoryReadAccess"/> argument is null</exception>
        public List<InstanceFieldId> GetProductInstanceTransformationDependenciesInstanceFieldIds(IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId)
        {
            if (repositoryReadAccess is null)
                throw new ArgumentNullException(nameof(repositoryReadAccess));

            // Same presizing as the family id list.
            var initialValue = new List<InstanceFieldId>(productInstanceId.ContextId.RootPathId.Length + 1);
            // Same append pattern, giving instance field ids in walk order. Missing instances
            // leave no entry, so the list can be shorter than the number of ids visited.
            Func<List<InstanceFieldId>, IReadOnlyProductInstance, IConcurrentProductInstanceTransformer, List<InstanceFieldId>> aggregatingFunction =
                (list, instance, transformer) => { list.Add(transformer.GetTransformationInstanceFieldId(instance)); return list; };

            return AggregateResultToTopInstance(initialValue, aggregatingFunction, repositoryReadAccess, productInstanceId);
        }

        /// <summary>
        /// The loop ends only when an id reports IsContextEmpty, so its termination depends on
        /// GetBottomInstanceId eventually reaching such an id.
        /// </summary>
        private T AggregateResultToTopInstance<T>(T initialValue, Func<T, IReadOnlyProductInstance, IConcurrentProductInstanceTransformer, T> aggregatingFunction, IRepositoryReadAccess repositoryReadAccess, ProductInstanceId productInstanceId)
        {
            var result = initialValue;
            while (true)
            {
                // A missing instance is skipped, and the walk still moves on to the next id.
                if (repositoryReadAccess.TryGetProductInstance(productInstanceId, out var productInstance))
                {
                    result = aggregatingFunction(result, productInstance, _productInstanceTransformer);
                }

                // Checked after processing, so the id with an empty context is itself folded in.
                // If the given id already has an empty context, the loop runs once and gives T *
                // Identity = T for the matrix, or a list with one entry.
                if (productInstanceId.IsContextEmpty)
                    break;

                // Reassigns the local parameter only; the caller's id is left unchanged.
                productInstanceId = productInstanceId.GetBottomInstanceId();
            }

            return result;
        }
    }
}
