using Galmeria.Geometry.Objects;

namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Точка со значением.
    /// </summary>
    public sealed class ValuePoint
    {
        /// <summary>
        /// Immutable pair of a position and the value shown there. Neither argument is checked.
        /// </summary>
        public ValuePoint(Point3D position, double value)
        {
            Position = position;
            Value = value;
        }

        /// <summary>
        /// Позиция точки.
        /// </summary>
        public Point3D Position { get; }

        /// <summary>
        /// Значение в точке.
        /// </summary>
        public double Value { get; }
    }
}
