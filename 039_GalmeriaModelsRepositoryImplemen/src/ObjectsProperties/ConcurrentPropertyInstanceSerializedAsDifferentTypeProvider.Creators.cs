/*
 * Looks up the function that wraps a property instance whose stored value type differs from the
 * facade property type. The table is keyed by the pair of stored type and property type.
 */
using Galmeria.ModelsRepository.Implementation.FamilyFacades;
using Galmeria.ModelsRepository.ObjectsProperties;
using System;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties
{
    internal sealed partial class ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider
    {
        /// <summary>
        /// The creator registered for the type pair; a pair without a converter has none.
        /// </summary>
        private Func<IPropertyInstance, object> GetSerializedAsDifferentTypeInstanceCreator(Type serializedValueType, Type propertyType)
        {
            // The ! asserts the table field is set before any call. A pair absent from the table
            // throws NotSupportedException instead of returning a null creator.
            return _serializedAsDifferentTypeInstanceCreators!.Value.TryGetValue(new FamilyFacadePropertySerializationInfo(serializedValueType, propertyType), out var creator)
                ? creator
                : throw new NotSupportedException($"There is no converter from {serializedValueType} to {propertyType}.");
        }
    }
}
