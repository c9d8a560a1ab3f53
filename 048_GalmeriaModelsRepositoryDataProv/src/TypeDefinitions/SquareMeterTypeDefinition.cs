/*
 * Describes SquareMeter as a field type usable in custom families. Fields start at
 * SquareMeter.Zero and use DtoSquareMeterConverter.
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
	internal sealed class SquareMeterTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(SquareMeter);
		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// This builds a fresh DataField per call, so fields made from this definition never share
		/// one field object.
		/// </summary>
		public IDataField CreateField() => new DataField<SquareMeter>(SquareMeter.Zero);
		public string LocalizedName { get; } = Strings.SquareMeter;
		public IDtoConverter DtoConverter { get; } = new DtoSquareMeterConverter();

		/// <summary>
		/// The braced GUID text parses to a constant id shared by every instance.
		/// </summary>
		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("{19A43D76-0676-4F33-8EE7-04ECDC430AE3}"));
	}
}
