using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица длины в системе СГС
    /// дм, дм
    /// </summary>
    [PublicAPI]
    public struct DeciMeter
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal DeciMeter(double value)
        {
            Value = value;
        }
    }
}
