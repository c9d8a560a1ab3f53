using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.Building;

/// <summary>
/// Здание.
/// </summary>
[PredefinedFamily("{7F599D23-A14E-46CD-8532-F8AD2E129D94}", "BuildingSelection")]
[FacadeComparer(typeof(CurrentBuildingSelectionEqualityComparer))]
[FamilyWithLimitedAccess(FamilyAccessibility.FoundationComponent)]
public interface ICurrentBuildingSelection : ISingleFamilyFacade, IProductFilter
{
	/// <summary>
	/// Выбранное здание.
	/// </summary>
	[FamilyProperty("BuildingId",
		"CurrentBuilding",
		"Building",
		PropertyEditMode.Dynamic,
		null,
		LockState.ReadOnly,
		null)]
	[ReferencedObjectId(ReferencedObjectType.Instance)]
	InstanceId BuildingId { get; }
}
