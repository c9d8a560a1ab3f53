/*
 * Describes SurfaceIncutPoints as a field type that custom families cannot use. New fields start
 * from SurfaceIncutPoints.Empty, and DtoSurfaceIncutPointsConverter handles DTOs.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class SurfaceIncutPointsTypeDefinition : ITypeDefinition
	{
		public Type ValueType => typeof(SurfaceIncutPoints);
		/// <summary>
		/// This returns false here, as for ProjectionTransformationMatrix. The other definitions
		/// alongside it return true.
		/// </summary>
		public bool CanUseInCustomFamilies => false;

		public IDataField CreateField() => new DataField<SurfaceIncutPoints>(SurfaceIncutPoints.Empty);

		public string LocalizedName { get; } = Strings.SurfaceIncutPoints;
		public IDtoConverter DtoConverter { get; } = new DtoSurfaceIncutPointsConverter();

		public TypeDefinitionId TypeDefinitionId { get; } =
			new TypeDefinitionId(new Guid("790E490C-1E44-4296-B15D-9462F53F5964"));
	}
}
