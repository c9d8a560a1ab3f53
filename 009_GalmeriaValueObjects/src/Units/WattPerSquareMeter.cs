using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    ///   удельная мощность на единицу площади, Вт/м²
    /// </summary>
    [PublicAPI]
    public struct WattPerSquareMeter
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal WattPerSquareMeter(double value)
        {
            Value = value;
        }
    }
}
