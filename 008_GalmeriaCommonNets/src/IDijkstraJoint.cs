namespace Galmeria.Common.Nets
{
    /// <summary>
    /// СОединяя объект определенным образом сегменты, организуют в процессе работы
    /// алгоритма Дейкстры граф и таблицу связей, на основании которых - объект,
    /// реализующий IDijkstraSegment, является ребром на графе, которое соединяет узлы -
    /// IDijkstraJoint.
    /// </summary>
    public interface IDijkstraSegment
    {
        /// <summary>
        /// Длинна сегмента - сколько обьъект стоит в пути.
        /// </summary>
        double Length {get;}

        /// <summary>
        /// Подходит ли обьект к определенной дороге.
        /// Для FlowDijkstra будет например так
        /// быть (ps.flowPin.Tag as SignalFlow).Mode.
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        bool IsWayByGroup(object group);
    }

    /// <summary>
    /// См. IDijkstraSegment.
    /// </summary>
    public interface IDijkstraJoint
    {
        /// <summary>
        /// ИД заполняется при создании матрицы и массива.
        /// </summary>
        int DijkstraId { get; set; }
    }
}
