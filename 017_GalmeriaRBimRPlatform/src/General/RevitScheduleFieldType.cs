/*
 * Lists the sources a schedule field's value can come from. ViewBased is set to 4 explicitly, so 3
 * has no member.
 */
namespace Galmeria.RBim.RPlatform.General
{
    public enum RevitScheduleFieldType
    {
        Instance,
        ElementType,
        Count,
        /// <summary>
        /// Members after this count up from 4, so Formula is 5 and CombinedParameter is 20.
        /// </summary>
        ViewBased = 4,
        Formula,
        Percentage,
        Room,
        FromRoom,
        ToRoom,
        ProjectInfo,
        Material,
        MaterialQuantity,
        RevitLinkInstance,
        RevitLinkType,
        StructuralMaterial,
        Space,
        Analytical,
        PhysicalType,
        PhysicalInstance,
        CombinedParameter
    }
}
