using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица длины в системе СГС
    /// см, cm
    /// </summary>
    [PublicAPI]
    public struct CentiMeter
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal so only this assembly creates centimetre values; the value is stored unchecked.
        /// </summary>
        internal CentiMeter(double value)
        {
            Value = value;
        }
    }
}
