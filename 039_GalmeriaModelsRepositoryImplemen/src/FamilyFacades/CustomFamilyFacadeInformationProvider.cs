/*
 * Describes a custom family facade interface by reflection. The facade id comes from
 * CustomFamilyFacadeAttribute on the interface. Each public property, including those inherited
 * through interfaces except IFamilyFacadeBase, becomes a property information entry keyed by the
 * PropertyId from its CustomFamilyPropertyAttribute. A custom property's serialized type always
 * equals its property type.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation.DataSchema;
using Galmeria.ModelsRepository.PredefinedFamilies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    internal sealed class CustomFamilyFacadeInformationProvider : IFamilyFacadeInformationProvider
    {
        public CustomFamilyFacadeInformationProvider(Type ifaceType)
        {
            Guard.ThrowIf.Argument.IsNull(ifaceType, nameof(ifaceType));

            IfaceType = ifaceType;
            // Throws if the interface lacks CustomFamilyFacadeAttribute. Every property must
            // likewise carry CustomFamilyPropertyAttribute, or construction throws.
            FacadeId = ifaceType.GetCustomAttributeOrThrow<CustomFamilyFacadeAttribute>().FacadeId;
            // Materialized with ToList so the reflection runs once per instance, in the order
            // FamilyFacadeHelper returns the properties.
            FacadePropertiesInfo = FamilyFacadeHelper.GetPublicProperties(IfaceType)
                .Select(property => new CustomFamilyFacadePropertyInformationProvider(
                    new DataValueFieldId(property.GetCustomAttributeOrThrow<CustomFamilyPropertyAttribute>().PropertyId),
                    property))
                .ToList();
        }

        public FamilyFacadeId FacadeId { get; }

        public Type IfaceType { get; }

        public IReadOnlyList<IFacadePropertyInformationProvider> FacadePropertiesInfo { get; }
    }

    internal sealed class CustomFamilyFacadePropertyInformationProvider : IFacadePropertyInformationProvider
    {
        public CustomFamilyFacadePropertyInformationProvider(DataValueFieldId propertyId, PropertyInfo propertyInfo)
        {
            Guard.ThrowIf.Argument.IsNull(propertyId, nameof(propertyId));
            Guard.ThrowIf.Argument.IsNull(propertyInfo, nameof(propertyInfo));

            PropertyId = propertyId;
            PropertyInfo = propertyInfo;
        }

        public DataValueFieldId PropertyId { get; }

        public PropertyInfo PropertyInfo { get; }

        /// <summary>
        /// Reports the property's own type as its serialized type, so a type-pair converter lookup
        /// would find the two types equal.
        /// </summary>
        public Type SerializedValueType => PropertyInfo.PropertyType;
    }
}
