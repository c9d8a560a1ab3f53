/*
 * Describes Distance as a field type. It bundles its CLR type, localized name, fixed identifier,
 * dedicated DTO converter and a factory, and custom families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;
using System;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class DistanceTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Distance);

    public string LocalizedName { get; } = Resources.Strings.Distance;

    public TypeDefinitionId TypeDefinitionId { get; } =
        new TypeDefinitionId(new Guid("899227D4-F06F-404A-9683-6AA5974D2BDB"));

    public bool CanUseInCustomFamilies => true;

    public IDtoConverter DtoConverter { get; } = new DtoDistanceConverter();

    public IDataField CreateField()
    {
        // New fields start at Distance.Default.
        return new DataField<Distance>(Distance.Default);
    }
}
