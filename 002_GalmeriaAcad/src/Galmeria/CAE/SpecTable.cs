/*
 * Declares a serializable pattern table item type and two table attributes. Both attribute
 * constructors set PatternTableItemType to SpecPatternTableItem, so tables marked with either
 * attribute use that item type.
 */
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE
{
    [ItemSerializable]
    public class SpecPatternTableItem : PatternTableItem
    {

    }

    public class SpecTableAttribute : DocSchemaTableAttribute
    {
        public SpecTableAttribute()
        {
            PatternTableItemType = typeof(SpecPatternTableItem);
        }
    }

    public class SpecTableSbAttribute : DocSchemaTableAttribute
    {
        public SpecTableSbAttribute()
        {
            PatternTableItemType = typeof(SpecPatternTableItem);
        }
    }
}
