/*
 * Explication report row holding one room contour, shown under the attribute captions.
 */
using Galmeria.Data;

namespace Galmeria.CAE.Report.RoomExplication
{
    [RoomExplTableAttribute(Text = "Помещения")]
    public class RoomExplicationRecord
    {
        [RoomExplFieldAttribute(Text = "Помещение")]
        public SCS.ScsRoomContour Room { get; set; }
    }
}
