using Galmeria.Acad;
using Galmeria.Data;

namespace Galmeria.CAE.Report.UgoList
{
    /// <summary>
    /// Атрибут поля
    /// </summary>
    public class UgoListFieldAttribute : DataFieldAttribute
    {
        /// <summary>
        /// Признак повторения значения.
        /// </summary>
        public bool WillRepeat { get; set; }
    }

    /// <summary>
    /// Атрибут таблицы
    /// </summary>
    public class UgoListTableAttribute : DataTableAttribute
    { 
    }
}
