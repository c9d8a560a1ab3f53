/*
 * Holds the data of one property description: the property's field id, three string fields, the id
 * of its value type definition and a list of valid CustomEnumValue entries. Each field is created
 * in the constructor from its own id constant and exposed read-only.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects.Implementation;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

internal sealed class RepositoryPropertyDescriptionData : RepositoryObjectData
{
	public RepositoryPropertyDescriptionData()
	{
		PropertyId = NewValueField<DataValueFieldId>(RepositoryPropertyDescriptionDataFieldIds.PropertyId);
		Name = NewValueField<string>(RepositoryPropertyDescriptionDataFieldIds.Name);
		CategoryName = NewValueField<string>(RepositoryPropertyDescriptionDataFieldIds.CategoryName);
		ValueTypeDefinitionId = NewValueField<TypeDefinitionId>(RepositoryPropertyDescriptionDataFieldIds.ValueTypeDefinitionId);
		Clarification = NewValueField<string>(RepositoryPropertyDescriptionDataFieldIds.Clarification);
		// The valid-value range is a single value field holding the whole list, not a reference
		// collection like the one CustomFamilyDescriptionData uses.
		RangeValidValues = NewValueField<IReadOnlyList<CustomEnumValue>>(RepositoryPropertyDescriptionDataFieldIds.RangeValidValues);
	}

	public DataValueField<DataValueFieldId> PropertyId { get; }

	public DataValueField<string> CategoryName { get; }

	public DataValueField<string> Name { get; }

	public DataValueField<TypeDefinitionId> ValueTypeDefinitionId { get; }

	public DataValueField<string> Clarification { get; }

	public DataValueField<IReadOnlyList<CustomEnumValue>> RangeValidValues { get; }
}
