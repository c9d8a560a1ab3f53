/*
 * Builds a type definition for any enum marked with DataEnumAttribute. The id and the
 * custom-family flag come from that attribute, and the display name comes from an optional
 * LocalizeEnumAttribute. Construction fails if DataEnumAttribute is absent or its id string cannot
 * be read by Guid.Parse.
 */
using System;
using System.Reflection;
using System.Resources;
using Galmeria.DataEnum;
using Galmeria.Localization;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

public sealed class EnumTypeDefinition<TEnumType> : ITypeDefinition
    where TEnumType : struct, Enum
{
    public EnumTypeDefinition()
    {
        var dataEnumAttribute = typeof(TEnumType).GetCustomAttribute<DataEnumAttribute>(true);

        Guard.ThrowIf.Variable.IsNull<DataEnumAttribute>(dataEnumAttribute, nameof(dataEnumAttribute));

        this.TypeDefinitionId = new TypeDefinitionId(Guid.Parse(dataEnumAttribute!.DataEnumId));
        this.CanUseInCustomFamilies = dataEnumAttribute.CanUseInCustomFamilies;
    }

    public Type ValueType => typeof(TEnumType);

    /// <summary>
    /// This initializer runs before the constructor body, so a missing resource string throws
    /// before DataEnumAttribute is even read.
    /// </summary>
    public string LocalizedName { get; } = GetLocalizeName();

    public TypeDefinitionId TypeDefinitionId { get; }

    public IDtoConverter DtoConverter { get; } = new DtoEnumConverter<TEnumType>();

    public bool CanUseInCustomFamilies { get; }

    private static string GetLocalizeName()
    {
        var attribute = typeof(TEnumType).GetCustomAttribute<LocalizeEnumAttribute>();

        // Without the attribute the plain enum type name is shown, for example Color rather than a
        // translated label.
        if (attribute == null)
        {
            return typeof(TEnumType).Name;
        }

        // Looks the key up in the resources of the attribute's type for the current UI culture. A
        // missing key gives null, which the guard below stops.
        var localizedName = new ResourceManager(attribute.ResourceManagerType).GetString(attribute.LocalizeName);

        Guard.ThrowIf.Variable.IsNull<string>(localizedName, nameof(localizedName));

        return localizedName!;
    }

    public IDataField CreateField()
    {
        // default yields the enum's zero value, which need not be a declared member: for an enum
        // whose members start at 1, new fields hold 0.
        return new DataField<TEnumType>(default);
    }
}
