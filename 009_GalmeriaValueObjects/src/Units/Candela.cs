using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица измерения силы света в СИ
    /// кд, cd
    /// </summary>
    [PublicAPI]
    public struct Candela
    {
        public double Value { get; }

        /// <summary>
        /// Internal so only this assembly creates candela values; no range check is made.
        /// </summary>
        internal Candela(double value)
        {
            Value = value;
        }
    }
}
