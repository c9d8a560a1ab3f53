/*
 * Describes MultilineString to the data provider with its own id and converter. Its display name
 * comes from the Strings.Multiline resource, and the type is usable in custom families.
 */
using System;
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class MultilineStringTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(MultilineString);

    public string LocalizedName { get; } = Strings.Multiline;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("248C1E3B-19CD-4c8f-B8B5-E1AD84C492FC"));

    public IDtoConverter DtoConverter { get; } = new DtoMultilineStringConverter();

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField()
    {
        // Each field gets a new MultilineString wrapping an empty string, not a shared instance.
        return new DataField<MultilineString>(new MultilineString(string.Empty));
    }
}
