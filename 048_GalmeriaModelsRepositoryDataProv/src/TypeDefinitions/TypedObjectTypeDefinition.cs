/*
 * Describes TypedObject as a field type whose DTO converter is passed in through the constructor.
 * It has no TypeDefinition attribute, and new fields hold the int 0 tagged with typeof(int).
 */
using Galmeria.CommonValueObjects;
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
	internal sealed class TypedObjectTypeDefinition : ITypeDefinition
	{
		public TypeDefinitionId TypeDefinitionId { get; } =
				new TypeDefinitionId(new Guid("96F3925A-78B0-4F2C-A63D-D33479BFD65B"));

		public TypedObjectTypeDefinition(IDtoConverter converter)
		{
			// The guard runs before the converter is stored, so DtoConverter is non-null whenever
			// construction succeeds.
			Guard.ThrowIf.Argument.IsNull(converter);
			DtoConverter = converter;
		}

		public Type ValueType => typeof(TypedObject);
		public string LocalizedName => Strings.TypedObject;
		public IDtoConverter DtoConverter { get; }
		public bool CanUseInCustomFamilies => true;
		public IDataField CreateField() => new DataField<TypedObject>(new TypedObject(0, typeof(int)));
	}
}
