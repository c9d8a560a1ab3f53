/*
 * Makes PrincipalAngle available as a field type. Each CreateField call wraps
 * PrincipalAngle.Default in a new DataField, while the DTO converter, the name and the GUID id
 * identify and serialize the kind.
 */
using Galmeria.Container;
using Galmeria.DataEnum;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;


namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class PrincipalAngleTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Galmeria.Common.ValueObjects.Common.PrincipalAngle);
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField() =>
            new DataField<Galmeria.Common.ValueObjects.Common.PrincipalAngle>(
                Galmeria.Common.ValueObjects.Common.PrincipalAngle.Default);

        public string LocalizedName { get; } = Strings.PrincipalAngle;
        public IDtoConverter DtoConverter { get; } = new DtoPrincipalAngleConverter();

        /// <summary>
        /// Mixed-case hex digits are fine here because Guid parsing ignores case, and comparisons
        /// work on the parsed value, not the text.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("1A9E350C-1631-4ddd-A2C0-BB994DB8829B"));
    }
}
