using Galmeria.Reflection;

namespace Galmeria.Electrica.Wires
{
    /// <summary>
    /// Источник данных для таблицы: Толщина изоляции в зависимости от номинального напряжения и сечения проводника.
    /// </summary>
    public class DtIsolationThickness
    {
        /// <summary>
        /// ColumnInfo places these fields in columns 0 to 3 in order.
        /// </summary>
        private double _voltage;
        private double _section;
        private string _isolationMaterial;
        private double _thickness;

        /// <summary>
        /// Возвращает или задает напряжение сети.
        /// </summary>
        [ColumnInfo(Name = "Voltage", ColumnNumber = 0)]
        public double Voltage
        {
            get { return _voltage; }

            set
            {
                _voltage = value;
            }
        }

        /// <summary>
        /// Возвращает или задает сечение проводника.
        /// </summary>
        [ColumnInfo(Name = "Section", ColumnNumber = 1)]
        public double Section
        {
            get { return _section; }

            set
            {
                _section = value;
            }
        }

        /// <summary>
        /// Возвращает или задает материал изоляции.
        /// </summary>
        [ColumnInfo(Name = "IsolationMaterial", ColumnNumber = 2)]
        public string IsolationMaterial
        {
            get { return _isolationMaterial; }

            set
            {
                _isolationMaterial = value;
            }
        }

        /// <summary>
        /// Возвращает или задает толщину изоляции.
        /// </summary>
        [ColumnInfo(Name = "Thickness", ColumnNumber = 3)]
        public double Thickness
        {
            get { return _thickness; }

            set
            {
                _thickness = value;
            }
        }
    }
}
