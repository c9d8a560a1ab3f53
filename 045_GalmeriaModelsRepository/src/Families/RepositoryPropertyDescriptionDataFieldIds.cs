/*
 * Shared DataValueFieldId keys that name the fields of a property description. Each key is built
 * once, from its string name, when the class is initialized.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Families;

[SourceCodeFile("PRITAVIK-CO-00472", "rev_9")]
public static class RepositoryPropertyDescriptionDataFieldIds
{
    public static readonly DataValueFieldId PropertyId = new("PropertyId");
    public static readonly DataValueFieldId Name = new("Name");
    public static readonly DataValueFieldId CategoryName = new("CategoryName");
    public static readonly DataValueFieldId ValueTypeDefinitionId = new("ValueTypeDefinitionId");
    public static readonly DataValueFieldId Clarification = new("Clarification");
    public static readonly DataValueFieldId RangeValidValues = new("RangeValidValues");
}
