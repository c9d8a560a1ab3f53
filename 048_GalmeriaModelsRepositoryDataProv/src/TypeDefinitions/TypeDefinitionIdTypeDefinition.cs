/*
 * Lets TypeDefinitionId values themselves be stored in fields, converted by
 * DtoTypeDefinitionIdConverter.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class TypeDefinitionIdTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(TypeDefinitionId);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// The starting id wraps Guid.Empty, which is distinct from the fixed GUID below that
        /// identifies this definition itself.
        /// </summary>
        public IDataField CreateField() =>
            new DataField<TypeDefinitionId>(new TypeDefinitionId(Guid.Empty));

        public string LocalizedName { get; } = Strings.TypeDefinitionId;
        public IDtoConverter DtoConverter { get; } = new DtoTypeDefinitionIdConverter();
        
        /// <summary>
        /// This is the definition's own id. The field's value type is TypeDefinitionId as well,
        /// which makes the two easy to confuse.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("68E7D34E-14DE-4800-A927-4B9D0A6BF707"));
    }
}
