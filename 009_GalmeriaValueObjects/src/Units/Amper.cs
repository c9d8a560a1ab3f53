using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Units
{
    /// <summary>
    /// Единица электрического тока в СИ
    /// а, A
    /// </summary>
    [PublicAPI]
    public struct Amper
    {
        [PublicAPI]
        public double Value { get; }
        
        /// <summary>
        /// Internal so that values are created only inside this assembly, not by callers.
        /// </summary>
        internal Amper(double value)
        {
            Value = value;
        }
    }
}
