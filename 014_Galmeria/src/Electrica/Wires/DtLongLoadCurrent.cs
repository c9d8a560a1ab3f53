/*
 * Holds one row of a table mapped by column position: a material name, a cross-section S, and four
 * numeric values named One/Two, each with and without a "v" suffix. Column numbers 0 to 5 bind
 * each property to its place in the source table. Changing a ColumnNumber changes which column
 * feeds which property.
 */
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.Kit;
using Galmeria.CAE;
using Galmeria.Reflection;

namespace Galmeria.Electrica.Wires
{
    public class DtLongLoadCurrent
    {
        private string _material;
        /// <summary>
        /// All values go through plain setters with no unit conversion or range checks.
        /// </summary>
        private double _S;
        private double _oneI;
        private double _oneIv;
        private double _twoI;
        private double _twoIv;

        [ColumnInfo(Name = "Material", ColumnNumber = 0)]
        public string Material
        {
            get { return _material; }
            set { _material = value; }
        }

        [ColumnInfo(Name = "S", ColumnNumber = 1)]
        public double S
        {
            get { return _S; }
            set { _S = value; }
        }

        [ColumnInfo(Name = "OneI", ColumnNumber = 2)]
        public double OneI
        {
            get { return _oneI; }
            set { _oneI = value; }
        }

        [ColumnInfo(Name = "OneIv", ColumnNumber = 3)]
        public double OneIv
        {
            get { return _oneIv; }
            set { _oneIv = value; }
        }

        [ColumnInfo(Name = "TwoI", ColumnNumber = 4)]
        public double TwoI
        {
            get { return _twoI; }
            set { _twoI = value; }
        }

        [ColumnInfo(Name = "TwoIv", ColumnNumber = 5)]
        public double TwoIv
        {
            get { return _twoIv; }
            set { _twoIv = value; }
        }
    }
}
