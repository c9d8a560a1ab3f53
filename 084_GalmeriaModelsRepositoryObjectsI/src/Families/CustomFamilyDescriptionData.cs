/*
 * Describes a custom family as repository object data: three value fields plus one collection of
 * references to property descriptions, each field created in the constructor from its own id
 * constant and exposed read-only. FamilyHelper reaches this data by following a custom family's
 * description reference, then reads its FamilyId field.
 */
using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects.Implementation;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

internal sealed class CustomFamilyDescriptionData : RepositoryObjectData
{
	public CustomFamilyDescriptionData()
	{
		FamilyId = NewValueField<FamilyFacadeId>(CustomFamilyDescriptionDataFieldIds.FamilyId);
		Name = NewValueField<string>(CustomFamilyDescriptionDataFieldIds.Name);
		OptionType = NewValueField<CustomOptionType>(CustomFamilyDescriptionDataFieldIds.OptionType);
		CustomProperties = NewReferenceCollectionField<IRepositoryPropertyDescription, IReadOnlyRepositoryPropertyDescription, IConcurrentDataPropertyReferenceCloner<IReadOnlyRepositoryPropertyDescription>>(CustomFamilyDescriptionDataFieldIds.CustomProperties);
	}

	public DataValueField<FamilyFacadeId> FamilyId { get; }

	public DataValueField<string> Name { get; }

	public DataValueField<CustomOptionType> OptionType { get; }

	public DataReferenceCollectionField<IRepositoryPropertyDescription, IReadOnlyRepositoryPropertyDescription> CustomProperties { get; }
}
