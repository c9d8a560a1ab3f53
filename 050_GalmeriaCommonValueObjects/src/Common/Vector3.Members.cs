using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    public readonly partial struct Vector3
    {
        /// <summary>
        ///     Угол между векторами со знаком относительно оси <paramref name="axis"/>: положительный, когда
        ///     поворот от <paramref name="other"/> к этому вектору идет против часовой стрелки вокруг оси,
        ///     то есть поворот <paramref name="other"/> на этот угол вокруг оси дает этот вектор.
        /// </summary>
        /// <returns>Значение в диапазоне [-Pi, Pi].</returns>
        [Pure]
        public Angle AngleTo(in Vector3 other, in Vector3 axis, double epsilon = 1e-05)
        {
            Angle angle = AngleTo(other, epsilon);

            return other.CrossProduct(this).DotProduct(axis) < 0 ? -angle : angle;
        }
    }
}
