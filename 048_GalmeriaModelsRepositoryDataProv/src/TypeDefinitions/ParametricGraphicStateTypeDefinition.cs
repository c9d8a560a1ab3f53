/*
 * Registers ParametricGraphicState as a field type under a fixed id, with its localized name and
 * DTO converter, and keeps it out of custom families. CreateField builds a fresh default state on
 * each call.
 */
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <summary>
    /// The state of a parametric graphic (077's IParametricGraphic); a new field holds no connection
    /// points and no surface.
    /// </summary>
    [TypeDefinition]
    internal sealed class ParametricGraphicStateTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(ParametricGraphicState);
        public bool CanUseInCustomFamilies => false;

        /// <summary>
        /// Each field gets its own new dictionary, so fields never share connection points; the
        /// area starts at Area.Default.
        /// </summary>
        public IDataField CreateField() =>
            new DataField<ParametricGraphicState>(new ParametricGraphicState(new Dictionary<string, ConnectionPointInfo>(),
                Galmeria.Common.ValueObjects.Common.Area.Default));

        /// <summary>
        /// Read once when the definition is built, under whatever Strings.Culture is set at that
        /// time.
        /// </summary>
        public string LocalizedName { get; } = Strings.ParametricGraphicState;
        public IDtoConverter DtoConverter { get; } = new DtoParametricGraphicStateConverter();

        public TypeDefinitionId TypeDefinitionId { get; } =
            new TypeDefinitionId(new Guid("6B0C8E4A-3F2D-4C57-9A41-2E7D5B9C1F08"));
    }
}
