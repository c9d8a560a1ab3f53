using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица массы СИ
    /// т, т
    /// </summary>
    [PublicAPI]
    public sealed class Tonne
    {
        public double Value { get; }

        /// <summary>
        /// A class, so a reference can be null; the value is stored as given.
        /// </summary>
        internal Tonne(double value)
        {
            Value = value;
        }
    }
}
