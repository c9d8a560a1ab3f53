/*
 * Percentage value with a public constructor; CalculatedLoadFactor turns a factor of 0.8 into 80.
 */
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// процент
    /// %, %
    /// </summary>
    [PublicAPI]
    public struct Percent
    {
        [PublicAPI]
        public double Value { get; }

        public Percent(double value)
        {
            Value = value;
        }
    }
}
