/*
 * Registers Time as a field type usable in custom families. CreateField seeds each new field with
 * Time.Default, and DtoTimeConverter handles DTO conversion.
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
    internal sealed class TimeTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Time);
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField() => new DataField<Time>(Time.Default);
        public string LocalizedName { get; } = Strings.Time;
        public IDtoConverter DtoConverter { get; } = new DtoTimeConverter();

        /// <summary>
        /// The Guid constructor accepts braces around the GUID text, and they do not change the
        /// value.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } = 
            new TypeDefinitionId(new Guid("{7DF02937-12F8-46c9-B6CA-16E5AE7FBFDC}"));
    }
}
