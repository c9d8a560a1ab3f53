/*
 * Registers Vector3 as a field type usable in custom families. Each new field starts at
 * Vector3.Zero, and DtoVector3Converter handles DTOs.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Common.ValueObjects.Common;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class Vector3TypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(Vector3);
		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// Each call returns a separate DataField, so edits to one field do not reach another.
		/// </summary>
		public IDataField CreateField() => new DataField<Vector3>(Vector3.Zero);
		public string LocalizedName { get; } = Strings.Vector3;
		public IDtoConverter DtoConverter { get; } = new DtoVector3Converter();

		/// <summary>
		/// The GUID is a literal, so every instance reports the same TypeDefinitionId.
		/// </summary>
		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("068A6336-3D2B-468E-84BA-DDFBC4FAC427"));
	}
}
