using System.Windows.Forms;
using Galmeria.Reflection;
using Galmeria.ModuleBase;
using Galmeria.Acad;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE.Report.WorkingDrawingList
{
    /// <summary>
    /// Шаблон-схема таблицы отчета
    /// </summary>
    [ItemSerializable]
    public class WorkingDrawingListPatternTableItem : PatternTableItem
    {
        public WorkingDrawingListPatternTableItem()
            : base()
        {
        }
    }

    /// <summary>
    /// Таблица-схема отчета
    /// </summary>
    public class WorkingDrawingListTableAttribute : DocSchemaTableAttribute
    {
        /// <summary>
        /// Tables with this attribute are built from the working drawing list pattern.
        /// </summary>
        public WorkingDrawingListTableAttribute()
        {
            // На основе какого типа шаблона-схемы будет создана таблица
            PatternTableItemType = typeof(WorkingDrawingListPatternTableItem);
        }
    }
}
