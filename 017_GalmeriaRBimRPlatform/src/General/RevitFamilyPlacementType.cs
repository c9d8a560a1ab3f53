/*
 * Enumerates the ways a family can be placed; Invalid is last, at value 9.
 */
namespace Galmeria.RBim.RPlatform.General
{
    public enum RevitFamilyPlacementType
    {
        OneLevelBased,
        OneLevelBasedHosted,
        TwoLevelsBased,
        ViewBased,
        WorkPlaneBased,
        CurveBased,
        CurveBasedDetail,
        CurveDrivenStructural,
        Adaptive,
        Invalid
    }
}
