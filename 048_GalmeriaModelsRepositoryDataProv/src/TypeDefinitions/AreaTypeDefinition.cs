/*
 * Describes Area as a field type. It pairs the CLR type, localized name and fixed identifier with
 * a dedicated DTO converter and a field factory, and it allows use in custom families.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class AreaTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Area);

    public string LocalizedName { get; } = Resources.Strings.Area;

    /// <summary>
    /// The Guid parser accepts the braces in this literal, and they do not change the resulting
    /// value.
    /// </summary>
    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("{ECCA809D-CB8B-4128-980F-B1454EC46E4A}"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoAreaConverter();

    public IDataField CreateField()
    {
        return new DataField<Area>(Area.Default);
    }
}
