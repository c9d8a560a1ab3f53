using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица удельного электрического сопротивления
    /// Ом*м
    /// </summary>
    [PublicAPI]
    public struct OhmMeter
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; callers such as Resistivity validate before building one.
        /// </summary>
        internal OhmMeter(double value)
        {
            Value = value;
        }
    }
}
