/*
 * A pattern table item that carries ItemSerializable and adds no members to PatternTableItem.
 */
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE.Report.RoomExplication
{
    [ItemSerializable]
    public class RoomExplPatternTableItem : PatternTableItem
    {
        public RoomExplPatternTableItem()
        {
        }
    }
}
