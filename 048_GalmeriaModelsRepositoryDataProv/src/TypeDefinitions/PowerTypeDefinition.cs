/*
 * Registers Power as a data type. CreateField yields a field holding Power.Default,
 * DtoPowerConverter handles DTO conversion, and a fixed GUID is its identity.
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
	internal sealed class PowerTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(Power);
		public bool CanUseInCustomFamilies => true;

		public IDataField CreateField() => new DataField<Power>(Power.Default);
		/// <summary>
		/// This is captured once when the instance is built, so later reads return that same
		/// string.
		/// </summary>
		public string LocalizedName { get; } = Strings.Power;
		public IDtoConverter DtoConverter { get; } = new DtoPowerConverter();

		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("{1A31E9F4-1954-4365-BA74-FC263A617487}"));
	}
}
