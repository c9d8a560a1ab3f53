namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// The property instance creators keyed by the value type of the property.
/// </summary>
internal interface IConcurrentPropertyInstanceCreatorsProvider
{
    ConstantDictionary<Type, IPropertyInstanceCreator> PropertyInstanceCreators { get; }
}
