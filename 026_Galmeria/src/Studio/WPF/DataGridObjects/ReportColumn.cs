/*
 * State for one report column: the viewable attribute it shows and the flags that
 * Report.CreateColumn sets from the property's type.
 */
using Galmeria.Reflection;

namespace Galmeria.Studio.WPF.DataGridObjects
{
    public class ReportColumn
    {
        private ItemViewableAttribute itemViewable;
        private bool isEnum;
        private bool isBool;
        private bool isColor;
        
        public ReportColumn()
        {
        }

        /// <summary>
        /// The copy shares the same attribute instance and copies the three flags.
        /// </summary>
        public ReportColumn(ReportColumn column)
        {
            itemViewable = column.itemViewable;
            isBool = column.isBool;
            isEnum = column.isEnum;
            isColor = column.isColor;
        }

        public ItemViewableAttribute ItemViewableAttribute
        {
            get { return itemViewable; }
            set { itemViewable = value; }
        }
        public bool IsEnum
        {
            get { return isEnum; }
            set { isEnum = value; }
        }
        public bool IsBool
        {
            get { return isBool; }
            set { isBool = value; }
        }
        public bool IsColor
        {
            get { return isColor; }
            set { isColor = value; }
        }
    }
}
