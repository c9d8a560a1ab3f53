/*
 * Describes SpaceVector as a field type that custom families may use, with DtoSpaceVectorConverter
 * for DTO conversion and a fixed GUID id.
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
    internal sealed class SpaceVectorTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(SpaceVector);
        public bool CanUseInCustomFamilies => true;
        
        /// <summary>
        /// Each call makes a new DataField seeded with SpaceVector.Zero. The converter below, by
        /// contrast, is created once per definition instance.
        /// </summary>
        public IDataField CreateField() => new DataField<SpaceVector>(SpaceVector.Zero);
        public string LocalizedName { get; } = Strings.SpaceVector;
        public IDtoConverter DtoConverter { get; } = new DtoSpaceVectorConverter();

        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("E585BE60-872F-4a20-816E-69E62EE4133D"));
    }
}
