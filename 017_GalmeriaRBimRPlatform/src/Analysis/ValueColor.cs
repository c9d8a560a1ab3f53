namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Цвет с указанием значения.
    /// </summary>
    public sealed class ValueColor
    {
        /// <summary>
        /// Инициализировать новый экземпляр <c>ValueColor</c> с множителем.
        /// </summary>
        /// <param name="r">Красный от 0 до 255.</param>
        /// <param name="g">Зеленый от 0 до 255.</param>
        /// <param name="b">Синий от 0 до 255.</param>
        /// <param name="value">Множитель цвета от 0 до 1.</param>
        public ValueColor(byte r, byte g, byte b, double value)
        {
            R = r;
            G = g;
            B = b;
            // None of the arguments are checked. Keeping Value within 0 to 1 is left to the
            // caller.
            Value = value;
        }

        /// <summary>
        /// Красное значение цвета.
        /// </summary>
        public byte R { get; }

        /// <summary>
        /// Зеленое значение цвета.
        /// </summary>
        public byte G { get; }

        /// <summary>
        /// Синее значение цвета.
        /// </summary>
        public byte B { get; }

        /// <summary>
        /// Множитель цвета, указывающий место цвета внутри <see cref="ValueColor"/> карты.
        /// </summary>
        public double Value { get; }
    }
}
