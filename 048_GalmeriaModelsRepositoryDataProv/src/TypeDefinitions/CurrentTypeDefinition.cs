/*
 * Describes Current as a field type with a dedicated DTO converter, localized name and fixed
 * identifier, and custom families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Electricity;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class CurrentTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Current);

    public string LocalizedName { get; } = Resources.Strings.Current;

    /// <summary>
    /// The property initializer parses the Guid once per instance, and the instance keeps that
    /// identifier for its lifetime.
    /// </summary>
    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("{BCB3AAA5-CED3-4b28-AFA9-BBFA6329CCE1}"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoCurrentConverter();

    public IDataField CreateField()
    {
        // New fields start at Current.Default.
        return new DataField<Current>(Current.Default);
    }
}
