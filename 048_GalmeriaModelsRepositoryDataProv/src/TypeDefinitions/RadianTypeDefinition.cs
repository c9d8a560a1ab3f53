/*
 * Registers Radian as a field type that custom families may use. CreateField starts each new field
 * at Radian.Zero, and DtoRadianConverter handles DTO conversion.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.InternationalSystemOfUnits;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class RadianTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(Radian);
		public bool CanUseInCustomFamilies => true;

		public IDataField CreateField() => new DataField<Radian>(Radian.Zero);
		public string LocalizedName { get; } = Strings.Radian;
		public IDtoConverter DtoConverter { get; } = new DtoRadianConverter();

		/// <summary>
		/// The GUID is a constant, so every instance of this definition reports the same id.
		/// </summary>
		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("FADEA6AE-31B4-44D8-A733-08E2958DD43E"));
	}
}
