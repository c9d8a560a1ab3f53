/*
 * Family data that stores the facade id directly on the family object, next to the inherited
 * PropertiesOrder field; FamilyHelper reads it from there.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

public sealed class PredefinedFamilyData : FamilyData
{
	public PredefinedFamilyData()
	{
		FamilyId = NewValueField<FamilyFacadeId>(PredefinedFamilyDataFieldIds.FamilyId);
	}

	public DataValueField<FamilyFacadeId> FamilyId { get; }
}
