/*
 * Base data for family objects; the protected constructor means only derived classes such as
 * PredefinedFamilyData build it, and each gets the PropertiesOrder field mapping field ids to
 * integers.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects.Implementation;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

public class FamilyData : RepositoryObjectData
{
	protected FamilyData()
	{
		PropertiesOrder = NewValueField<IReadOnlyDictionary<DataValueFieldId, int>>(FamilyDataFieldIds.PropertiesOrder);
	}

	public DataValueField<IReadOnlyDictionary<DataValueFieldId, int>> PropertiesOrder { get; }
}
