using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Полиграфический пункт
    /// </summary>
    [PublicAPI]
    public struct Punkt
    {
        /// <summary>
        /// Значение в пунктах
        /// </summary>
        public double Value { get; }

        /// <summary>
        /// Copy of Value narrowed once at construction, for APIs that take float.
        /// </summary>
        public float FloatValue { get; }

        internal Punkt(double value)
        {
            Value = value;
            // The cast loses precision beyond about seven significant digits.
            FloatValue = (float) Value;
        }
    }
}
