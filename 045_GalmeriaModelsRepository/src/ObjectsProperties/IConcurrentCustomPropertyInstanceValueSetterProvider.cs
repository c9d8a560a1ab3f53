/*
 * Maps instance field ids to custom value setters: Set stores one for a field, and TryGet returns
 * false, with a possibly null out value, when none is found.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using DataProvider;
    using System.Diagnostics.CodeAnalysis;

    public interface IConcurrentCustomPropertyInstanceValueSetterProvider
    {
        bool TryGetCustomValueSetter(InstanceFieldId fieldId, [MaybeNullWhen(false)] out ICustomPropertyInstanceValueSetter instanceValueSetter);

        void SetCustomValueSetter(InstanceFieldId fieldId, ICustomPropertyInstanceValueSetter valueSetter);
    }
}
