using Galmeria.Localization;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;

namespace Galmeria.ModelsRepository.BasicData.Building;

/// <summary>
/// Зданиe.
/// </summary>
[PredefinedFamily("{51E6867B-F898-4E0D-84B5-0449D75E2476}", "Building")]
[FacadeComparer(typeof(BuildingEqualityComparer))]
public interface IBuilding : ISingleFamilyFacade, IDrawable
{
	/// <summary>
	/// Название здания.
	/// </summary>
	[FamilyProperty("Number", "BuildingName", "Building", PropertyEditMode.Dynamic, null, LockState.Unchangeable, null)]
	string BuildingName { get; }
}
