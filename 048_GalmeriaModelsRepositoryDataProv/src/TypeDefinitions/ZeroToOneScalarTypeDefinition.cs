/*
 * Describes the ZeroToOneScalar value type, marked as usable in custom families, with its DTO
 * converter, localized name and fixed id.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

[TypeDefinition]
internal sealed class ZeroToOneScalarTypeDefinition : ITypeDefinition
{
    public Type ValueType => typeof(ZeroToOneScalar);

    public IDtoConverter DtoConverter { get; } = new DtoZeroToOneScalarConverter();

    public string LocalizedName { get; } = Resources.Strings.FractionOfWhole;

    public TypeDefinitionId TypeDefinitionId { get; } = new(new Guid("365899EB-7550-4FEE-87AB-407BE67F92D8"));

    public bool CanUseInCustomFamilies => true;

    /// <summary>
    /// New fields start at ZeroToOneScalar.Zero, and each call returns a fresh field.
    /// </summary>
    public IDataField CreateField() => new DataField<ZeroToOneScalar>(ZeroToOneScalar.Zero);
}
