/*
 * Creates a new PropertyInstanceByAccessorProvider on each call for a given predefined family and
 * facade type. It passes along the field id provider and the serialized-as-different-type
 * provider, both injected at construction, together with the family and the set of editable
 * fields.
 */
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Services;

using Galmeria.ModelsRepository.Implementation.FamilyFacades;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPropertyInstanceByAccessorProviderFactory : IConcurrentPropertyInstanceByAccessorProviderFactory
{
    private readonly IConcurrentFamilyFacadeFieldIdProvider _facadeFieldIdProvider;
    private readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider _propertyInstanceSerializedAsDifferentTypeProvider;

    public ConcurrentPropertyInstanceByAccessorProviderFactory(
        IConcurrentFamilyFacadeFieldIdProvider facadeFieldIdProvider,
        IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider propertyInstanceSerializedAsDifferentTypeProvider)
    {
        Guard.ThrowIf.Argument.IsNull(facadeFieldIdProvider);
        Guard.ThrowIf.Argument.IsNull(propertyInstanceSerializedAsDifferentTypeProvider);
        _facadeFieldIdProvider = facadeFieldIdProvider;
        _propertyInstanceSerializedAsDifferentTypeProvider = propertyInstanceSerializedAsDifferentTypeProvider;
    }

    /// <summary>
    /// TFacade is limited to predefined family facades. editableFields identifies the data fields
    /// the caller allows to be edited.
    /// </summary>
    public IPropertyInstanceByAccessorProvider<TFacade> Create<TFacade>(
        IPredefinedFamily family,
        ISet<DataFieldId> editableFields)
        where TFacade : IPredefinedFamilyFacade
    {
        // Only family is checked here; editableFields is handed on as given, with no null check.
        Guard.ThrowIf.Argument.IsNull(family);
        return new PropertyInstanceByAccessorProvider<TFacade>(
            _facadeFieldIdProvider,
            _propertyInstanceSerializedAsDifferentTypeProvider,
            family,
            editableFields);
    }
}
