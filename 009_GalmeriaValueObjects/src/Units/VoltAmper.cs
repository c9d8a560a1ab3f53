/*
 * Immutable volt-ampere figure returned by ApparentPower.GetValueInVoltAmperes, carrying the
 * stored value unchanged.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Вольт-ампер
    /// В*А
    /// </summary>
    [PublicAPI]
    public struct VoltAmper
    {
        [PublicAPI]
        public double Value { get; }

        internal VoltAmper(double value)
        {
            Value = value;
        }
    }
}
