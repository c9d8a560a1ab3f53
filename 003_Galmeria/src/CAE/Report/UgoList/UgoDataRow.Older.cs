using Galmeria.Acad;
using Galmeria.Studio.DocCore;

namespace Galmeria.CAE.Report.UgoList
{
    /// <summary>
    /// Структура данных по строке условного обозначения. Инкапсулирует всю полезную информацию из чертежа ОВиК.
    /// </summary>
    public class UgoDataRow : DocumentItem
    {
        #region Properties

        /// <summary>
        /// WillRepeat marks that the symbol column repeats its value on every row.
        /// </summary>
        [UgoListField(Header = "Условное обозначение", DisplayWidth = 24, WillRepeat = true)]
        public string UgoNote { get; set; }

        [UgoListField(Header = "Наименование", DisplayWidth = 54)]
        public string Description { get; set; }

        /// <summary>
        /// UgoObject has no field attribute, so it does not appear as a report column.
        /// </summary>
        public AcadObject UgoObject { get; set; }

        #endregion
    }
}
