/*
 * Report column settings as tree items. A ReportConfigColumn holds a header text and a width, and
 * its children are ReportConfigColumnType entries, each giving a format template for one
 * ReportDataType. GetType finds the entry for a data type among those children.
 */
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio
{
    public class ReportConfigColumnType : Item
    {

        [PropertyAttribute(Text = "Шаблон", Category = "Свойства", EditorType = typeof(ColumnFormatEditor))]
        public string Format
        {
            get { return format; }
            set { format = value; }
        }
        ReportDataType dataType;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        string format = "";

        public ReportDataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
    }
    /// <summary>
    /// Класс ReportColumn - описание колонки отчета
    /// </summary>
    public class ReportConfigColumn : ItemComposite
    {
        /// <summary>
        /// Заголовок поля
        /// </summary>
        [PropertyAttribute(Text = "Заголовок", Category = "Свойства")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
        /// <summary>
        /// Ширина колонки
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        /// <summary>
        /// A new column is 20 wide until Width is set.
        /// </summary>
        int _width = 20;

        /// <summary>
        /// Returns the first child whose DataType matches, or null when none does; every child must
        /// be a ReportConfigColumnType, or the loop's cast throws.
        /// </summary>
        public ReportConfigColumnType GetType(ReportDataType type)
        {
            foreach (ReportConfigColumnType column in Children)
            if (column.DataType == type)
                return column;
            return null;
        }
    }
}
