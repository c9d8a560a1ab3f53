/*
 * Describes the WireResistivity value type by pairing it with its DTO converter, a localized name,
 * a fixed id and permission for use in custom families.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Electricity;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class WireResistivityTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(WireResistivity);

    public IDtoConverter DtoConverter { get; } = new DtoWireResistivityConverter();

    public string LocalizedName { get; } = Resources.Strings.WireResistivity;

    public TypeDefinitionId TypeDefinitionId { get; } = new(new Guid("{04869155-CE72-4945-AC9A-FB0B7291D1A8}"));

    public bool CanUseInCustomFamilies => true;

    /// <summary>
    /// Every call creates a separate field holding WireResistivity.Default.
    /// </summary>
    public IDataField CreateField() => new DataField<WireResistivity>(WireResistivity.Default);
}
