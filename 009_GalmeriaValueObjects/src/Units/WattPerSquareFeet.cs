using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    ///   удельная мощность на единицу площади, Вт/фут²
    /// </summary>
    [PublicAPI]
    public struct WattPerSquareFeet
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, with no validation.
        /// </summary>
        internal WattPerSquareFeet(double value)
        {
            Value = value;
        }
    }
}
