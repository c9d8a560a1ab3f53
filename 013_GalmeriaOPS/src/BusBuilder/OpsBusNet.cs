namespace Galmeria.OPS.BusBuilder
{
    /// <summary>
    /// Holds the two ends a loop trace starts from; both properties may be null until set.
    /// </summary>
    public class OpsBusNet
    {
        /// <summary>
        /// Основная точка шлейфа - оборудoвание, с которого начинается трассировка шлейфа
        /// </summary>
        public BusMainPointItem RootItem { get; set; }

        /// <summary>
        /// Начальный сегмент шлейфа
        /// </summary>
        public BusSegmentItem BackPath { get; set; }
    }
}
