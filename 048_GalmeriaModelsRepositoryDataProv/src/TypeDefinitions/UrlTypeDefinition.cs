/*
 * Describes UrlString as a field type usable in custom families. New fields start at
 * UrlString.Empty, and DtoUrlStringConverter handles DTO conversion.
 */
using Galmeria.CommonValueObjects;
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class UrlTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(UrlString);
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField() => new DataField<UrlString>(UrlString.Empty);
        /// <summary>
        /// LocalizedName and DtoConverter are set once per instance by their initializers.
        /// </summary>
        public string LocalizedName { get; } = Strings.Url;
        public IDtoConverter DtoConverter { get; } = new DtoUrlStringConverter();

        /// <summary>
        /// The GUID is fixed, so the id is the same on every instance.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("{497A9E6A-F7CA-4003-989C-A3F32F79577A}"));
    }
}
