using System.Collections.Generic;
using Galmeria.Reflection;

namespace Galmeria.CAE.StampInfo
{
    /// <summary>
    /// The title-block (stamp) data of a project, kept in the project's stamp file; an application's stamp type derives
    /// from it and adds its fields. The base holds none.
    /// </summary>
    public class CaeStampInfo
    {
        [ColumnInfo(Name = "CustomerName")]
        [Property(Text = "Заказчик", Category = "1. Общие данные")]
        public string CustomerName { get; set; }

        [ColumnInfo(Name = "CustomerAddress")]
        [Property(Text = "Адрес заказчика", Category = "1. Общие данные")]
        public string CustomerAddress { get; set; }

        /// <summary>
        /// The stamp's field values by the names the report templates use, for the given kind of report.
        /// </summary>
        public virtual IDictionary<string, string> GetData(object reportType)
        {
            return new Dictionary<string, string>();
        }
    }
}
