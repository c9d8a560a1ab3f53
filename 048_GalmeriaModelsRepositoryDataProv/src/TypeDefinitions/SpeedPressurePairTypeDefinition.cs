/*
 * Describes SpeedPressurePair for the data provider. A new field holds a pair built from
 * Speed.Default and Pressure.Default, and custom families may use the kind.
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
	internal sealed class SpeedPressurePairTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(SpeedPressurePair);
		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// Both parts are written as fully qualified Default members, so the starting pair follows
		/// whatever those two members return.
		/// </summary>
		public IDataField CreateField() =>
			new DataField<SpeedPressurePair>(new SpeedPressurePair(Galmeria.Common.ValueObjects.Common.Speed.Default,
				Galmeria.Common.ValueObjects.Common.Pressure.Default));
		public string LocalizedName { get; } = Strings.SpeedPressurePair;
		public IDtoConverter DtoConverter { get; } = new DtoSpeedPressurePairConverter();
		
		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("{6C90846F-B964-4F30-8A80-65298AFC768E}"));
	}
}
