/*
 * Describes the DwgViewTemplatePropertyFilterCondition value to the data provider: its localized
 * name, fixed type id, converter and a factory for fields that start with a blank condition.
 * Unlike the attribute-marked definitions beside it, it has no built-in converter and must be
 * built with one from the caller.
 */
using System;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProvider.Resources;

namespace Galmeria.ModelsRepository.DataProvider.TypeDefinitions;

internal sealed class DwgViewTemplatePropertyFilterConditionTypeDefinition : ITypeDefinition
{
    /// <summary>
    /// Blank condition: an empty string typed as string, with no operator chosen. Every CreateField
    /// call passes this one static instance.
    /// </summary>
    private static readonly DwgViewTemplatePropertyFilterCondition Empty = new DwgViewTemplatePropertyFilterCondition(new CommonValueObjects.TypedObject(string.Empty, typeof(string)), ComparisonOperator.NotSpecified);

    public DwgViewTemplatePropertyFilterConditionTypeDefinition(IDtoConverter converter)
    {
        Guard.ThrowIf.Argument.IsNull<IDtoConverter>(converter, nameof(converter));

        this.DtoConverter = converter;
    }

    public Type ValueType => typeof(DwgViewTemplatePropertyFilterCondition);

    public string LocalizedName { get; } = Strings.DwgViewTemplatePropertyFilterCondition;

    public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{6FCDBA7A-B4FC-48B1-9720-712153470B1E}"));

    public IDtoConverter DtoConverter { get; }

    public bool CanUseInCustomFamilies => true;

    public IDataField CreateField() => new DataField<DwgViewTemplatePropertyFilterCondition>(Empty);
}
