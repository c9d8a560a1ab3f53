using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Световой поток в люменах
    /// Лм, Lm
    /// </summary>
    [PublicAPI]
    public struct Lumen
    {
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal Lumen(double value)
        {
            Value = value;
        }
    }
}
