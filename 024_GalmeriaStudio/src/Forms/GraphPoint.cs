/*
 * Holds one graph point as two plain double values, with no validation or change notification.
 * Both properties carry ColumnInfo attributes naming their columns "X" and "Y", and only X also
 * sets a column number, 0.
 */
namespace Galmeria.Studio.Forms
{
    using Galmeria.Reflection;
    using Galmeria.Studio.Commands;
    using System.ComponentModel.Design;
    using System.Windows.Forms;

    using C = Galmeria;

    /// <summary>
    /// GraphPoint
    /// </summary>
    public class GraphPoint
    {
        private double _xValue;
        private double _yValue;

        /// <summary>
        /// aected value
        /// </summary>
        [ColumnInfo(Name = "X", ColumnNumber = 0)]
        public double XValue
        {
            get { return _xValue; }
            set { _xValue = value; }
        }

        /// <summary>
        /// dependant value
        /// </summary>
        [ColumnInfo(Name = "Y")]
        public double YValue
        {
            get { return _yValue; }
            set { _yValue = value; }
        }
    }
}
