/*
 * Describes TransformationMatrix as a field type that, unlike ProjectionTransformationMatrix,
 * custom families may use. New fields start at TransformationMatrix.Identity.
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
	internal sealed class TransformationMatrixTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(TransformationMatrix);
		public bool CanUseInCustomFamilies => true;

		public IDataField CreateField() => new DataField<TransformationMatrix>(TransformationMatrix.Identity);
		/// <summary>
		/// This is the same localized name as the projection matrix definition, so only ValueType
		/// and the GUID id separate the two.
		/// </summary>
		public string LocalizedName { get; } = Strings.Matrix3D;
		public IDtoConverter DtoConverter { get; } = new DtoTransformationMatrixConverter();

		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("4F67F5AD-6AD6-4057-B4F0-AB4F8B73F8D7"));
	}
}
