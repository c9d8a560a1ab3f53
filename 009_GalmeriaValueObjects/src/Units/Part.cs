/*
 * Fraction-of-one value, for example 0.8 returned by CalculatedLoadFactor.GetValueInParts.
 */
namespace Galmeria.ValueObjects.Units
{
    public struct Part
    {
        public double Value { get; }

        internal Part(double value)
        {
            Value = value;
        }
    }
}
