/*
 * Holds a property's serialized value type next to its declared property type.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    using System;
    using System.Collections.Concurrent;

    internal readonly record struct FamilyFacadePropertySerializationInfo(
        Type SerializedValueType, 
        Type PropertyType);
}
