using System;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Marks a property as a column of the data-grid views: header (Text, else Name), position,
    /// width (a weight, pixels or millimetres, as the grid is set) and wrapping; ReadOnly, Editor,
    /// Visible and the application lists come from the base attributes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class ColumnInfo : ItemViewableAttribute, IColumnAttribute
    {
        private int _width = 100;

        public int ColumnNumber { get; set; }

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public bool WordWrap { get; set; }

        string IColumnAttribute.Text
        {
            get { return Text == null ? null : ResourceExtractor.ExtractString(Text); }
            set { Text = value; }
        }
    }
}
