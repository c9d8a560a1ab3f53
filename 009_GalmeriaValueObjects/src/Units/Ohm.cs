using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Электрическое сопротивление, величина которого определяется величиной напряжения, необходимой для протекания через элементы цепи тока с напряженностью 1 Ампер
    /// </summary>
    [PublicAPI]
    public struct Ohm
    {
        [PublicAPI]
        public double Value { get; }

        /// <summary>
        /// Internal constructor; the value is stored as given, so negative resistance is not
        /// rejected here.
        /// </summary>
        internal Ohm(double value)
        {
            Value = value;
        }
    }
}
