using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Wraps a property instance whose stored value has another type than the facade property.
/// </summary>
internal interface IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider
{
    IPropertyInstance<TProperty> GetPropertyInstance<TProperty>(IPropertyInstance serializedValuePropertyInstance);
}
