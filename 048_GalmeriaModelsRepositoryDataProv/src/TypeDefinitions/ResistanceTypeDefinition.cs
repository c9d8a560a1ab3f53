/*
 * Registers Resistance for use in fields, including custom families. CreateField wraps
 * Resistance.Default, and the GUID gives the kind a stable identity.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Electricity;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class ResistanceTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(Resistance);
		public bool CanUseInCustomFamilies => true;

		public IDataField CreateField() => new DataField<Resistance>(Resistance.Default);
		/// <summary>
		/// The property initializers run once per instance, so every read of this definition
		/// returns the same name and converter.
		/// </summary>
		public string LocalizedName { get; } = Strings.Resistance;
		public IDtoConverter DtoConverter { get; } = new DtoResistanceConverter();

		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("{D8786A54-E1B9-4d02-AE50-D12A75BA7487}"));
	}
}
