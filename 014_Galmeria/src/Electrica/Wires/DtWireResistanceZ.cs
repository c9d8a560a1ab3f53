using Galmeria.Reflection;

namespace Galmeria.Electrica.Wires
{
    /// <summary>
    /// Источник данных для таблицы сопротивлений в зависимости от сечения проводника и материала.
    /// </summary>
    public class DtWireResistanceZ
    {
        /// <summary>
        /// One table row: column numbers come from ColumnInfo; column 2 has no property here.
        /// </summary>
        private double _Sm;
        private double _Sz;
        private string _material;
        private double _R;
        private double _R0;
        private double _Z;

        /// <summary>
        /// Сечение провода/кабеля.
        /// </summary>
        [ColumnInfo(Name = "Sm", ColumnNumber = 1)]
        public double Sm
        {
            get
            { return _Sm; }

            set
            { _Sm = value; }
        }

        /// <summary>
        /// Сечение заземляющей жилы.
        /// </summary>
        [ColumnInfo(Name = "Sz", ColumnNumber = 3)]
        public double Sz
        {
            get
            { return _Sz; }

            set
            { _Sz = value; }
        }

        /// <summary>
        /// Материал жилы. Может быть Медь, либо Алюминий.
        /// </summary>
        [ColumnInfo(Name = "Material", ColumnNumber = 4)]
        public string Material
        {
            get
            { return _material; }

            set
            { _material = value; }
        }

        /// <summary>
        /// Сопротивление.
        /// </summary>
        [ColumnInfo(Name = "R", ColumnNumber = 5)]
        public double R
        {
            get
            { return _R; }

            set
            { _R = value; }
        }

        /// <summary>
        /// Полное сопротивление основной жилы.
        /// </summary>
        [ColumnInfo(Name = "R0", ColumnNumber = 6)]
        public double R0
        {
            get
            { return _R0; }

            set
            { _R0 = value; }
        }

        /// <summary>
        /// Полное сопротивление жилы заземления.
        /// </summary>
        [ColumnInfo(Name = "Z", ColumnNumber = 7)]
        public double Z
        {
            get
            { return _Z; }

            set
            { _Z = value; }
        }
    }
}
