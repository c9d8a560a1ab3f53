/*
 * Names the serialized and property Types of a converter, without typed methods.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using System;

    public interface ISerializedAsDifferentTypeFamilyFacadePropertyConverter
    {
        Type SerializedValueType { get; }

        Type PropertyType { get; }
    }
}
