/*
 * IColumnAttribute implementation used as a plain marker. Every getter returns a fixed default,
 * and every setter discards its value.
 */
using Galmeria.Reflection;

namespace Galmeria.Studio.UnitTest
{
    public class UnitTestColumnAttribute : System.Attribute, IColumnAttribute
    {
        #region IColumnAttribute Members

        public string Text
        {
            get
            {
                return string.Empty;
            }
            // Assigning here has no effect, so reading back always gives the fixed default.
            set
            {
            }
        }

        public int ColumnNumber
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public int Width
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public bool WordWrap
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        #endregion IColumnAttribute Members
    }
}
