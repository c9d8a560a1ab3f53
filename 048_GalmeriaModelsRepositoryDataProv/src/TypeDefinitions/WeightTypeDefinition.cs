/*
 * Describes the Weight value type: its DTO converter, localized display name, fixed id and whether
 * custom families may use it.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;
using System.Collections.Immutable;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class WeightTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(Weight);

    public IDtoConverter DtoConverter { get; } = new DtoWeightConverter();

    public string LocalizedName { get; } = Resources.Strings.Mass;

    public TypeDefinitionId TypeDefinitionId { get; } = new(new Guid("{004980F1-9140-4695-AF1F-BFEFC790F853}"));

    public bool CanUseInCustomFamilies => true;

    /// <summary>
    /// Each call returns a new field initialised to Weight.Default, so fields created here never
    /// share one instance.
    /// </summary>
    public IDataField CreateField() => new DataField<Weight>(Weight.Default);
}
