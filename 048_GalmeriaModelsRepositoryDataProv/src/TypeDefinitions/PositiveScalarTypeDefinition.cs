/*
 * Describes the PositiveScalar value kind to the data provider: its runtime type, display name,
 * DTO converter, fixed id, whether custom families may use it, and how to make a new field of it.
 * Each new field starts at the value 1.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class PositiveScalarTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Galmeria.Common.InternationalSystemOfUnits.PositiveScalar);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// CreateOrThrow(1) runs on every call, so each field gets its own freshly built starting
        /// value.
        /// </summary>
        public IDataField CreateField() =>
            new DataField<Galmeria.Common.InternationalSystemOfUnits.PositiveScalar>(
                Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.PositiveScalar.CreateOrThrow(1));

        public string LocalizedName { get; } = Strings.PositiveScalar;
        public IDtoConverter DtoConverter { get; } = new DtoPositiveScalarConverter();

        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("77DD1F1A-D9DC-4B9F-A5BA-E3A4683F4856"));
    }
}
