/*
 * Links a property id to its reflected PropertyInfo and an optional serialized value type.
 */
namespace Galmeria.ModelsRepository.PredefinedFamilies
{
    using System;
    using System.Reflection;
    using DataProvider;
    using ObjectsProperties;

    public interface IFacadePropertyInformationProvider : IPropertyIdProvider
    {
        PropertyInfo PropertyInfo { get; }

        Type? SerializedValueType { get; }
    }
}
