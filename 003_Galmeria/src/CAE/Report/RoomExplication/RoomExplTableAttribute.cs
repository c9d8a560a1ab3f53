/*
 * A schema table attribute whose constructor sets RoomExplPatternTableItem as the item type for
 * pattern tables.
 */
using Galmeria.Studio.DocCore;

namespace Galmeria.CAE.Report.RoomExplication
{
    public class RoomExplTableAttribute : DocSchemaTableAttribute
    {
        public RoomExplTableAttribute()
            : base()
        {
            this.PatternTableItemType = typeof(RoomExplPatternTableItem);
        }
    }
}
