using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица давления в системе СИ
    /// Па, Pa
    /// </summary>
    [PublicAPI]
    public struct Pascal
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; negative pressures pass, matching Pressure, which allows them.
        /// </summary>
        internal Pascal(double value)
        {
            Value = value;
        }
    }
}
