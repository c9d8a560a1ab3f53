using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Световой поток в килолюменах
    /// кЛм, kLm
    /// </summary>
    [PublicAPI]
    public struct KiloLumen
    {
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal KiloLumen(double value)
        {
            Value = value;
        }
    }
}
