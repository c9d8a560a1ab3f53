/*
 * Registers Speed as a field type. CreateField returns a new DataField holding Speed.Default,
 * DtoSpeedConverter serves as its DTO converter, and a constant GUID identifies the kind.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class SpeedTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(Galmeria.Common.ValueObjects.Common.Speed);
		public bool CanUseInCustomFamilies => true;

		public IDataField CreateField() => new DataField<Galmeria.Common.ValueObjects.Common.Speed>(Galmeria.Common.ValueObjects.Common.Speed.Default);
		public string LocalizedName { get; } = Strings.Speed;
		public IDtoConverter DtoConverter { get; } = new DtoSpeedConverter();

		/// <summary>
		/// The GUID is a literal, so each instance reports this same id.
		/// </summary>
		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("{279E009A-F35C-481D-9DB1-260B0AC76196}"));
	}
}
