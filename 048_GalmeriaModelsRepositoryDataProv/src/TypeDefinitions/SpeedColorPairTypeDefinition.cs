/*
 * Makes SpeedColorPair available as a field type. New fields combine Speed.Default with a
 * parameterless Color, and DtoSpeedColorPairConverter handles DTO conversion.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.HVAC.ValueObjects;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class SpeedColorPairTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(SpeedColorPair);
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField() =>
            new DataField<SpeedColorPair>(new SpeedColorPair(Galmeria.Common.ValueObjects.Common.Speed.Default, new CommonValueObjects.Color()));

        public string LocalizedName { get; } = Strings.SpeedColorPair;
        public IDtoConverter DtoConverter { get; } = new DtoSpeedColorPairConverter();
        
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("74942990-CB22-46B9-BE42-60B86EF2A5E7"));
    }
}
