/*
 * Clones a product view reference within a cloning session. When the session already translated
 * the source to an object in a different repository connection, that object is reused; otherwise
 * the session clones it. On either path, every injected product view cloner then runs over the
 * source and the result in list order.
 */
using Galmeria.Cloning.Data;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.Views;
using Guard;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Objects.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
public sealed class ConcurrentModelViewsReferenceCloner : ConcurrentDataPropertyReferenceCloner<IReadOnlyProductView>
{
    private readonly IReadOnlyList<IProductViewCloner> _productViewCloners;

    public ConcurrentModelViewsReferenceCloner(IReadOnlyList<IProductViewCloner> productViewCloners)
    {
        ThrowIf.Argument.IsNull(productViewCloners);
        _productViewCloners = productViewCloners;
    }

    protected override IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyProductView sourceReference, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        ThrowIf.Argument.IsNull(destinationOwner,nameof(destinationOwner));
        ThrowIf.Argument.IsNull(sourceReference);
        ThrowIf.Argument.IsNull(cloningSession);
        ThrowIf.Argument.IsNull(cloningParameters);

        if (TryFindAlreadyClonedObject(sourceReference, cloningSession, out var clonedObject))
        {
            // A reused object is still appended as a cloned pair, so the session maps the source
            // to it just as after a fresh clone.
            cloningSession.AppendClonedPair(sourceReference, clonedObject);
        }
        else
        {
            clonedObject = cloningSession.CloneObject(destinationOwner, sourceReference);
        }
        foreach (var productViewCloner in _productViewCloners)
        {
            // The cast throws InvalidCastException if the result does not implement
            // IReadOnlyProductView.
            productViewCloner.Clone(sourceReference, (IReadOnlyProductView) clonedObject, cloningParameters);
        }
        return clonedObject;
    }

    private static bool TryFindAlreadyClonedObject(IReadOnlyProductView sourceReference, ICloningSession cloningSession, [MaybeNullWhen(false)] out IReadWriteRepositoryObject clonedObject)
    {
        // A translated object in the same connection as the source is not reused, so the caller
        // falls through to a fresh clone.
        if (cloningSession.TryGetTranslatedObject(sourceReference, out var original) && !original.GetObjectReflection().BelongToSameRepositoryConnection(sourceReference.GetObjectReflection()))
        {
            // A translated object that is not read-write also yields false.
            clonedObject = original as IReadWriteRepositoryObject;
            return clonedObject is not null;
        }

        clonedObject = null;
        return false;
    }
}
