/*
 * Registers plain string as a field type. It uses the generic DtoDefaultConverter<string> rather
 * than a type-specific converter.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class StringTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(string);
        public bool CanUseInCustomFamilies => true;
        /// <summary>
        /// Fields start as string.Empty rather than null.
        /// </summary>
        public IDataField CreateField() => new DataField<string>(string.Empty);
        public string LocalizedName { get; } = Strings.String;
        public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<string>();

        /// <summary>
        /// The GUID literal is constant, so every instance reports the same id.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("74F36758-293F-42BC-A22D-52BDBF9B2783"));
    }
}
