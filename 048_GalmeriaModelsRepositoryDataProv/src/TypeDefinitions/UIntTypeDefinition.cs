/*
 * Registers uint as a field type, using the generic DtoDefaultConverter<uint> rather than a
 * dedicated converter.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class UIntTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(uint);
        public bool CanUseInCustomFamilies => true;
        /// <summary>
        /// The literal 0 is an int constant that converts implicitly to uint, so the field's type
        /// argument stays uint.
        /// </summary>
        public IDataField CreateField() => new DataField<uint>(0);
        public string LocalizedName { get; } = Strings.UInt;
        public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<uint>();
        
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("53A907D0-E343-4aa7-81E8-E8820845EE44"));
    }
}
