/*
 * Immutable kinematic viscosity in m²/s, returned by KinematicalViscosity.GetValueInM2PerS with
 * the stored value unchanged.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// (кв.м/с) - ед. измерения кинематической вязкости
    /// </summary>
    [PublicAPI]
    public struct SquareMeterPerSecond
    {
        [PublicAPI]
        public double Value { get; }

        internal SquareMeterPerSecond(double value)
        {
            Value = value;
        }
    }
}
