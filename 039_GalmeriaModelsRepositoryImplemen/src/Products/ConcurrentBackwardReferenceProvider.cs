/*
 * Finds where a product is placed as an instance inside other products, and walks those placements
 * up through every enclosing product to build instance ids in each context.
 * GetTopLevelBackwardReferences reads the instances that point at a product and can filter them to
 * available owners; every other walk is built on it. GetAllContextsOfProduct yields lazily from a
 * breadth-first queue. GetInstanceIdsInAllContexts fills a set eagerly from a depth-first stack,
 * one batch per owning model. The family methods resolve a family with an empty context to the one
 * product or view referencing it. The class keeps no state between calls.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Galmeria.Extensions;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Implementation.Products;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBackwardReferenceProvider : IConcurrentBackwardReferenceProvider
{
    /// <summary>
    /// This method is not an iterator, so the null guards and the Deprecated and out-of-range
    /// exceptions fire at call time. With Available, the lookups inside the filter only run when
    /// the result is enumerated.
    /// </summary>
    public IEnumerable<IReadOnlyProductInstance> GetTopLevelBackwardReferences(IReadOnlyProduct product, IRepositoryReadAccess readAccess, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(product);

        // These are the instances whose Product field points at this product, wherever they are
        // placed.
        IEnumerable<IReadOnlyProductInstance> productInstances = product.GetObjectReflection().GetReadOnlyBackwardReferences<IReadOnlyProductInstance>(ProductInstanceDataFieldIds.Product);

        switch (objectAccessStrategy)
        {
            case ObjectAccessStrategy.Any:
                return productInstances;
            case ObjectAccessStrategy.Available:
                return GetAvailableProductInstances(productInstances, readAccess);
            case ObjectAccessStrategy.Deprecated:
                throw new ArgumentException("Cannot use the search for deprecated objects");
            default:
                throw new ArgumentOutOfRangeException(nameof(objectAccessStrategy), objectAccessStrategy, null);
        }
    }

    /// <summary>
    /// An instance is kept only when its top object's model resolves to an available product that
    /// still contains it. An instance whose owner is deprecated or missing is dropped, and so is
    /// one its owner no longer holds.
    /// </summary>
    private static IEnumerable<IReadOnlyProductInstance> GetAvailableProductInstances(IEnumerable<IReadOnlyProductInstance> productInstances, IRepositoryReadAccess readAccess)
    {
        foreach (var productInstance in productInstances)
        {
            if (readAccess.TryGetProduct(productInstance.Id.TopObjectId.ModelId, out var topLevelProduct, ObjectAccessStrategy.Available))
            {
                if (topLevelProduct.ContainsProductInstance(productInstance))
                {
                    yield return productInstance;
                }
            }
        }
    }

    /// <summary>
    /// This is an iterator, so even the argument guards run on the first MoveNext and not at call
    /// time. Ids reached along different paths are yielded once per path and are not deduplicated.
    /// </summary>
    public IEnumerable<InstanceContextId> GetAllContextsOfProduct(IReadOnlyProduct product, IRepositoryReadAccess access, ObjectAccessStrategy objectAccessStrategy = ObjectAccessStrategy.Any)
    {
        Guard.ThrowIf.Argument.IsNull(access);
        Guard.ThrowIf.Argument.IsNull(product);

        var topLevelInstances = GetTopLevelBackwardReferences(product, access, objectAccessStrategy);

        foreach (var productInstance in topLevelInstances)
        {
            var allInstanceContexts = GetInstanceIdInAllContexts(productInstance.Id, access, objectAccessStrategy);
            foreach (var instanceId in allInstanceContexts)
            {
                yield return instanceId.ToContextId();
            }
        }
    }

    /// <summary>
    /// Breadth-first expansion of one id. Every dequeued id is yielded, the starting one first,
    /// after its extensions are queued, so callers receive shallower contexts before deeper ones.
    /// </summary>
    private IEnumerable<ProductInstanceId> GetInstanceIdInAllContexts(ProductInstanceId productInstanceId, IRepositoryReadAccess access, ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any)
    {
        Queue<ProductInstanceId> instanceIdsToProcess = new();
        instanceIdsToProcess.Enqueue(productInstanceId);

        while (instanceIdsToProcess.TryDequeue(out var instanceId))
        {
            // The owning product is fetched excluding deprecated ones. A miss (a deprecated owner)
            // ends this path: the id is yielded and nested no further, as in ProcessModel.
            if (!access.TryGetProduct(instanceId.TopObjectId.ModelId, out var nextLevelProduct, ObjectAccessStrategy.Available))
            {
                yield return instanceId;
                continue;
            }

            // This guards the out value after a successful lookup, before it is used to read
            // further placements.
            Guard.ThrowIf.Variable.IsNull(nextLevelProduct, nameof(nextLevelProduct));

            var productInstances = GetTopLevelBackwardReferences(nextLevelProduct, access, accessStrategy);

            foreach (var pi in productInstances)
            {
                // Each placement of the owner adds one context level on top of the id. If the
                // owner is placed twice, this id spawns two extended ids for later rounds.
                instanceIdsToProcess.Enqueue(instanceId.AppendToTop(pi.Id.ToContextId()));
            }

            yield return instanceId;
        }
    }

    /// <summary>
    ///     Принимает коллекцию идентификаторов продуктов, ссылающихся на элементарную деталь,
    ///     и возвращает все возможные идентификаторы продуктов во всех возможных контекстах, так, что каждый идентификатор
    ///     связан с той же элементарной деталью.
    /// </summary>
    public IReadOnlyCollection<ProductInstanceId> GetInstanceIdsInAllContexts(IEnumerable<ProductInstanceId> instanceIds, IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any)
    {
        Guard.ThrowIf.Argument.IsNull(instanceIds);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The set merges ids reached along several paths, or given more than once, into one entry.
        HashSet<ProductInstanceId> result = new();

        // Grouping by top model lets each owning product be looked up once per batch. The input
        // ids are themselves part of the result.
        foreach (var modelInstanceIds in instanceIds.GroupBy(instanceId => instanceId.TopObjectId.ModelId))
        {
            // The group is materialized once because it is used both for AddRange and as the first
            // stack batch.
            var idsOfCurrentModel = modelInstanceIds.ToList();
            result.AddRange(idsOfCurrentModel);
            ProcessModel(readAccess, modelInstanceIds.Key, idsOfCurrentModel, accessStrategy, result);
        }

        return result;
    }

    /// <summary>
    /// A family with a context affects only the instance at the bottom of that context. A
    /// context-free family belongs to the product itself, so every top-level placement of that
    /// product is affected.
    /// </summary>
    public IEnumerable<ProductInstanceId> GetTopLevelProductInstancesAffectedByFamily(FamilyId familyId, IRepositoryReadAccess readAccess, ObjectAccessStrategy accessStrategy = ObjectAccessStrategy.Any)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        if (!familyId.IsContextEmpty)
        {
            return new[] { familyId.GetBottomInstanceId() };
        }

        // If the product is missing or not available, the result is empty rather than an
        // exception.
        if (!readAccess.TryGetProduct(familyId.DataObjectId.ModelId, out var product, ObjectAccessStrategy.Available))
        {
            return Array.Empty<ProductInstanceId>();
        }

        return GetTopLevelBackwardReferences(product, readAccess, accessStrategy).Select(x => x.Id);
    }

    public bool TryGetProductAffectedByFamily(IReadOnlyFamily family, [NotNullWhen(true)] out IReadOnlyProduct? product)
    {
        Guard.ThrowIf.Argument.IsNull(family);

        return TryGetObjectAffectedByFamily(family, ProductDataFieldIds.Families, out product);
    }

    public bool TryGetViewAffectedByFamily(IReadOnlyFamily family, [NotNullWhen(true)] out IReadOnlyProductView? view)
    {
        Guard.ThrowIf.Argument.IsNull(family);

        return TryGetObjectAffectedByFamily(family, ProductViewDataFieldIds.Families, out view);
    }

    /// <summary>
    /// Only a context-free family maps to one owning object. Zero backward references on fieldId
    /// give false with null, one gives that object, and a second throws ArgumentException.
    /// </summary>
    private static bool TryGetObjectAffectedByFamily<T>(IReadOnlyFamily family, DataReferenceCollectionFieldId fieldId, [NotNullWhen(true)] out T? @object)
        where T : class, IReadOnlyRepositoryObject
    {
        if (!family.Id.IsContextEmpty)
        {
            @object = null;
            return false;
        }

        T? result = null;
        foreach (var obj in family.GetObjectReflection().GetReadOnlyBackwardReferences<T>(fieldId))
        {
            if (result is null)
            {
                result = obj;
            }
            else
            {
                throw new ArgumentException("Sequence contains more than one matching element");
            }
        }

        @object = result;
        return result is not null;
    }

    /// <summary>
    /// Depth-first walk up the nesting. Each path is expanded on its own, so a model reached along
    /// several paths is expanded for each of them; a model that a batch's path has already passed
    /// through (cyclic nesting) is not expanded again, which stops the walk from looping.
    /// </summary>
    private void ProcessModel(IRepositoryReadAccess readAccess, ModelId initialModelId, IReadOnlyList<ProductInstanceId> idsOfCurrentModel, ObjectAccessStrategy accessStrategy, HashSet<ProductInstanceId> result)
    {
        // Each entry is a model together with the non-empty batch of ids whose top object lies in
        // that model.
        Stack<(ModelId modelId, IReadOnlyList<ProductInstanceId> ids)> stack = new();
        stack.Push((initialModelId, idsOfCurrentModel));

        while (stack.Count != 0)
        {
            var (modelId, ids) = stack.Pop();

            // ids[0] is always present, because batches come from the non-empty input group or
            // from GroupBy groups. A model that is not available ends the path without error.
            if (PathPassesModelTwice(ids[0], modelId) || !readAccess.TryGetProduct(modelId, out var nextLevelProduct, ObjectAccessStrategy.Available))
            {
                continue;
            }

            var productInstances = GetTopLevelBackwardReferences(nextLevelProduct, readAccess, accessStrategy);

            // Every placement extends every id of the batch, so 2 placements and 3 ids give 6
            // candidate ids.
            var topLevelProductInstanceIds = productInstances.SelectMany(
                instance => instance.AppendContextToAllIds(ids));

            List<ProductInstanceId> availableTopLevelProductInstanceIds = new();
            foreach (var productInstanceId in topLevelProductInstanceIds)
            {
                // Candidates that do not resolve to an instance are dropped.
                if (readAccess.TryGetProductInstance(productInstanceId, out var productInstance))
                {
                    var context = productInstanceId.ContextId.RootPathId;

                    // A candidate is also dropped when a step of its context path has a ModelId
                    // equal to the ProductId of the instance's product.
                    if (!ContextContainsModelIdAsProductHas(context, productInstance))
                    {
                        availableTopLevelProductInstanceIds.Add(productInstanceId);
                    }
                }
            }

            // Accepted ids enter the result before being expanded further, so every level reached
            // is reported.
            result.AddRange(availableTopLevelProductInstanceIds);

            // Regrouping by the new top model gives each next-level product its own batch on the
            // stack.
            foreach (var groupingByModelId in availableTopLevelProductInstanceIds.GroupBy(id => id.TopObjectId.ModelId))
            {
                stack.Push((groupingByModelId.Key, groupingByModelId.ToList()));
            }
        }
    }

    /// <summary>
    /// True when the model holds more than one element of the id's path (its data object and its
    /// context steps). The ids of a batch got the same steps on top, so the first shows a cycle.
    /// </summary>
    private static bool PathPassesModelTwice(ProductInstanceId id, ModelId modelId)
    {
        // The id's own data object counts as the first occurrence of the model. For example, with
        // the id in model M and path steps M2 then M, the count reaches 2 at the second step and
        // the method returns true.
        var count = id.ModelId.Equals(modelId) ? 1 : 0;
        foreach (var step in id.ContextId.RootPathId.Backward())
        {
            // The increment runs only when the step's model matches, because && short-circuits.
            if (step.ModelId.Equals(modelId) && ++count > 1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The method returns true as soon as any step of the path has a ModelId equal to the
    /// instance's product id. An empty path gives false.
    /// </summary>
    private static bool ContextContainsModelIdAsProductHas(in ContextPath context, IReadOnlyProductInstance productInstance)
    {
        foreach (var step in context.Backward())
        {
            if (step.ModelId.Equals(productInstance.Product.ProductId))
            {
                return true;
            }
        }

        return false;
    }
}
