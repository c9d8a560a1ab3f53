using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица массы СИ
    /// кг, кг
    /// </summary>
    [PublicAPI]
    public sealed class KiloGram
    {
        public double Value { get; }

        /// <summary>
        /// A class, unlike most units, so a reference can be null; no validation.
        /// </summary>
        internal KiloGram(double value)
        {
            Value = value;
        }
    }
}
