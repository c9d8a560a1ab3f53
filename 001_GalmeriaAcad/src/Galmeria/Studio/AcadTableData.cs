/*
 * Serializable table model: line heights and text size for layout, a list of AcadTableColumn
 * definitions and a list of AcadTableLineData rows. Every AddColumn overload appends one new
 * column to Columns; they differ only in how its name, width, alignment and type flags are chosen.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;


namespace Galmeria.Studio
{
    [Serializable()]
    public class AcadTableData
    {
        [PropertyAttribute(Text="Высота заголовка", Category ="Характеристики")]
        public double HeaderLineHeight { get { return _headerHeight; } set { _headerHeight = value; } }
        [PropertyAttribute(Text = "Высота строки содержания", Category = "Характеристики")]
        public double ContentLineHeight { get { return _contentHeight; } set { _contentHeight = value; } }
        [PropertyAttribute(Text = "Размер текста", Category = "Характеристики")]
        public double TextSize { get { return _textSize; } set { _textSize = value; } }
        public List<AcadTableColumn> Columns { get { return _columns; } set { _columns = value; } }
        public List<AcadTableLineData> Content { get { return _content; } set { _content = value; } }
        [PropertyAttribute(Text="Имя", Category = "Характеристики")]
        public string Name { get { return _name; } set { _name = value; } }
        double _headerHeight = 10;
        double _contentHeight = 10;
        double _textSize = 5;
        string _name;
        List<AcadTableColumn> _columns = new List<AcadTableColumn>();
        /// <summary>
        /// Public field behind Content, so the row list is reachable both directly and through the
        /// property.
        /// </summary>
        public List<AcadTableLineData> _content = new List<AcadTableLineData>();
        /// <summary>
        /// Returns Name, which is null until a name is assigned.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        public void AddColumn(string columnName, double width, AcadTableAligment align)
        {
                AcadTableColumn column = new AcadTableColumn(columnName, width, align);
                Columns.Add(column);
        }
        /// <summary>
        /// Goes through the two-argument column constructor, so the alignment is CENTER_ALIGMENT.
        /// The column is returned so other overloads can adjust it.
        /// </summary>
        public AcadTableColumn AddColumn(String columnName, double width)
        {
            AcadTableColumn column = new AcadTableColumn(columnName, width);
            Columns.Add(column);
            return column;
        }
        /// <summary>
        /// Marks the column as typed by setting UseType to true and records whether it holds
        /// digits; the alignment stays centered.
        /// </summary>
        public void AddColumn(string columnName, double width, Boolean IsDigit)
        {
            AcadTableColumn val = AddColumn(columnName, width);
            val.UseType = true;
            val.IsDigit = IsDigit;
        }
        /// <summary>
        /// AddColumn("Qty") gives a centered column of width 30.
        /// </summary>
        public void AddColumn(string columnName)
        {
            AddColumn(columnName, 30);
        }
        /// <summary>
        /// Prefers Text as resolved by ResourceExtractor. When Text is null or resolves to empty,
        /// the resolved Name is used, and if both are missing the header is empty. Alignment is
        /// always LEFT_ALIGMENT here.
        /// </summary>
        public void AddColumn(ColumnInfo columnInfo)
        {
            string columnName = "";
            if (columnInfo.Text != null)
                columnName = ResourceExtractor.ExtractString(columnInfo.Text);
            string columnName2 = "";
            if (columnInfo.Name != null)
                columnName2 = ResourceExtractor.ExtractString(columnInfo.Name);
            AcadTableColumn column = new AcadTableColumn(String.IsNullOrEmpty(columnName)?columnName2:columnName, columnInfo.Width, AcadTableAligment.LEFT_ALIGMENT);
            Columns.Add(column);

        }
    }
}
