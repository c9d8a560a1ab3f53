/*
 * Clears the instance value of one property on a family. When the family's id has an empty context
 * id, the family is predefined and an initializer adapter exists for its family type, the
 * adapter's Initialize is then given that family and a one-element set holding the field id.
 * Families with a non-empty context id keep the cleared value, and an unknown field id makes the
 * call throw.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation.FamilyFacades;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Services;

namespace Galmeria.ModelsRepository.Implementation.Services;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentClearPropertyInstanceValueService : IConcurrentClearPropertyInstanceValueService
{
    private readonly IConcurrentPredefinedFamilyInitializerAdapterProvider _familyInitializerAdapterProvider;

    public ConcurrentClearPropertyInstanceValueService(IConcurrentPredefinedFamilyInitializerAdapterProvider familyInitializerProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyInitializerProvider);

        _familyInitializerAdapterProvider = familyInitializerProvider;
    }

    public void ClearPropertyInstanceValue(IFamily family, DataValueFieldId fieldId)
    {
        // fieldId is checked before family, so when both are null the error reported is the one
        // for fieldId.
        Guard.ThrowIf.Argument.IsNull(fieldId);
        Guard.ThrowIf.Argument.IsNull(family);

        var propertyInstance = family.GetProperty(fieldId);

        // A field id the family does not have is treated as an error rather than a silent no-op.
        Guard.ThrowIf.Variable.IsNull(propertyInstance);

        // The value is cleared before the context check, so every path, including the early
        // return, leaves it cleared.
        propertyInstance.ClearInstanceValue();

        if (!family.Id.ContextId.IsEmpty())
        {
            return;
        }

        var familyType = family.FamilyDescription.FamilyType;
        // Both conditions must hold; a non-predefined family or a family type with no adapter
        // keeps only the cleared value.
        if (family is IPredefinedFamily predefinedFamily
            && _familyInitializerAdapterProvider.TryProvide(familyType, out var initializerAdapter))
        {
            initializerAdapter.Initialize(predefinedFamily, new HashSet<DataFieldId> { fieldId });
        }
    }
}
