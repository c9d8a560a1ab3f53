namespace Galmeria.Common.Nets
{
    public class DijkstraResult
    {
        /// <summary>
        /// Массив кратчайших дорог. Количество элементов массива равняется количеству узлов
        /// в графе.
        /// </summary>
        private DijkstraShotestWay[] _shortestWays;

        public DijkstraShotestWay[] ShortestWays
        {
            get { return _shortestWays; }
            set { _shortestWays = value; }
        }
        
        /// <summary>
        /// Linear search by reference; returns null when no way targets the joint.
        /// </summary>
        public DijkstraShotestWay GetWay(IDijkstraJoint joint)
        {
            foreach (DijkstraShotestWay way in _shortestWays)
                if (way.target == joint)
                    return way;

            return null;
        }
    }
}
