/*
 * Holds one set of values from a standards table: spacing between sensors, spacing between a
 * sensor and a wall, and a controlled area, all as freely settable doubles. The parameterless
 * constructor leaves all three at zero. The two-argument constructor fills only the two spacings.
 */
namespace Galmeria.OPS.GostTable
{
    /// <summary>
    /// Динамический класс для хранения значения из соответствующей таблицы ГОСТа
    /// </summary>
    public sealed class PointValue

    {
        private double _betweenSensors;
        private double _betweenSensorAndWall;
        /// <summary>
        /// Neither constructor assigns this, so it reads 0 until ControlArea is set.
        /// </summary>
        private double _controlArea;

        

        /// <summary>
        /// Конструктор
        /// </summary>
        public PointValue()
        {

        }
        /// <summary>
        /// конструктор для ножек таблицыв 24 стр
        /// </summary>
        /// <param name="sensors"></param>
        /// <param name="sensonAndWall"></param>
        public PointValue(double sensors, double sensonAndWall)
        {
            // The arguments go in order: first the sensor-to-sensor spacing, then the
            // sensor-to-wall spacing.
            _betweenSensors = sensors;
            _betweenSensorAndWall = sensonAndWall;
        }

        public double BetweenSensors
        {
            get
            {
                return _betweenSensors;
            }

            set
            {
                _betweenSensors = value;
            }
        }

        public double BetweenSensorAndWall
        {
            get
            {
                return _betweenSensorAndWall;
            }

            set
            {
                _betweenSensorAndWall = value;
            }
        }

        public double ControlArea
        {
            get
            {
                return _controlArea;
            }

            set
            {
                _controlArea = value;
            }
        }
    }
}
