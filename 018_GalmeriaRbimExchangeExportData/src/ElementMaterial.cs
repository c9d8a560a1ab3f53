namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию о материале.
    /// </summary>
    public sealed class ElementMaterial
    {
        /// <summary>
        /// Создает объект <see cref="ElementMaterial" />.
        /// </summary>
        public ElementMaterial(int materialId, byte r, byte g, byte b, int a)
        {
            // No range checks: any material id is accepted, and A is an int, so it may lie outside
            // 0..255 unlike R, G and B.
            MaterialId = materialId;
            R = r;
            G = g;
            B = b;
            // A is passed on unchanged as the alpha of the serializable colour data.
            A = a;
        }

        /// <summary>
        /// Указывает идентификатор материала.
        /// </summary>
        public int MaterialId { get; }

        /// <summary>
        /// Указывает красный компонент цвета.
        /// </summary>
        public byte R { get; }

        /// <summary>
        /// Указывает зеленый компонент цвета.
        /// </summary>
        public byte G { get; }

        /// <summary>
        /// Указывает синий компонент цвета.
        /// </summary>
        public byte B { get; }

        /// <summary>
        /// Указывает интенсивность цвета.
        /// </summary>
        public int A { get; }
    }
}
