/*
 * Builds a shortest-path search over a graph whose vertices are IDijkstraJoint objects and whose
 * edges are IDijkstraSegment nodes linked to exactly two joints. Init numbers the joints in list
 * order and writes each index into DijkstraId. It then asks GetTraceBridges for the bridges
 * leaving each joint and stores the ones that pass the way filter in a DijkstraMatrix keyed by the
 * two ids. DoDijkstra runs the matrix search from a start joint with FilterObject applied, maps
 * the index paths back to joints and looks up the bridge between each consecutive pair. Init must
 * run before IsJoint or DoDijkstra, since the joint list and the matrix are created there.
 */
using System;
using System.Collections.Generic;
using Galmeria.Common.Nets;
using System.Collections;

namespace Galmeria.Common.Nets
{
    public class DijkstraAlgorithm
    {
        /// <summary>
        /// Отсортировынный словарь, в первой строке последовательные числа а во второй - сети с
        /// этим же индексОм.
        /// </summary>
        SortedList<int, IDijkstraJoint> _jointList;
        /// <summary>
        /// Исходная коллекция соответствующая _jointList.
        /// </summary>
        IList _jointObjList;
        /// <summary>
        /// Adjacency matrix indexed by DijkstraId; cell [i, k] holds the bridge from joint i to
        /// joint k, or null when none passed the filter.
        /// </summary>
        DijkstraMatrix _dijkstra;
        /// <summary>
        /// Every bridge accepted by Init, in the order the joints and their segments were visited;
        /// each Init replaces it with a new list.
        /// </summary>
        List<DijkstraTraceBridge> _bridges;

        /// <summary>
        /// Way handed to the matrix for one DoDijkstra call; null lets every bridge stored by Init
        /// through.
        /// </summary>
        object _filterObject;


        /// <summary>
        /// True only for objects in the list given to the last Init; SortedList scans its values
        /// one by one.
        /// </summary>
        public bool IsJoint(IDijkstraJoint joint)
        {
            return _jointList.ContainsValue(joint);
        }

        public List<DijkstraTraceBridge> Bridges
        {
            get { return _bridges; }
        }

        public object FilterObject
        {
            get { return _filterObject; }
            set { _filterObject = value; }
        }

        /// <summary>
        /// Инициализация алгоритма Дейкстры. Одновременно производится установка филтра - дороги:
        /// Если основой по которой строятся связи сегментов является поток сигналов FlowPin.Tag.SignalFlow
        /// и потребуется найти кратчаший путь от одного пина к другому, то проходить по дорогам
        /// можно только в одном направлении - то есть филтр - SignalFlow.Forward
        /// </summary>
        /// <param name="jointObjList">Коллекция сетей.</param>
        /// <param name="filterWay">Дорога. Если передать - null, то вмя дорог будет проходить -
        /// Forward и Backward</param>
        public void Init(IList jointObjList, object filterWay)
        {
            _bridges = new List<DijkstraTraceBridge>();

            _jointObjList = jointObjList;

            _jointList = new SortedList<int, IDijkstraJoint>();

            // j is both the sorted-list key and the DijkstraId, so the third object (j = 2) is
            // stored under key 2 and gets DijkstraId 2; later lookups depend on this. Each element
            // must implement IDijkstraJoint, or the foreach cast throws.
            int j = 0;
            foreach (IDijkstraJoint obj in _jointObjList)
            {
                _jointList.Add(j, obj);
                obj.DijkstraId = j;
                j++;
            }

            int dimension = _jointObjList.Count;

            _dijkstra = new DijkstraMatrix();
            _dijkstra.Init(dimension);

            {
                for (int i = 0; i < dimension; i++)
                {
                    // _jointObjList[i] is the object whose DijkstraId is i, so row i of the matrix
                    // receives its outgoing bridges.
                    List<DijkstraTraceBridge> bridges = GetTraceBridges(_jointObjList[i] as IDijkstraJoint);
                    foreach (DijkstraTraceBridge bridg in bridges)
                    {
                        // Bridges rejected by filterWay never reach the matrix, so the
                        // FilterObject check during the search can only narrow this set further.
                        if ( filterWay==null || bridg.segment.IsWayByGroup(filterWay))
                        {
                            _bridges.Add(bridg);

                            // If two segments join the same pair of joints, the later one
                            // overwrites this cell, while _bridges keeps both.
                            _dijkstra.Matrix[i, bridg.sJoint.DijkstraId] = bridg;
                        }
                    }
                }
            }
        }

        public DijkstraResult DoDijkstra(IDijkstraJoint startJoint)
        {
            _dijkstra.FilterObject = FilterObject;
            // ks[k] lists the ids from the start to joint k. For the start joint and for any
            // unreachable joint it holds only the start id, so such a way gets the start joint as
            // its target and no bridges.
            List<int>[] ks = _dijkstra.DoDei(startJoint.DijkstraId);
            _dijkstra.FilterObject = null;
            
            DijkstraResult result = new DijkstraResult();
            result.ShortestWays = new DijkstraShotestWay[ks.Length];

            for (int i = 0; i < ks.Length; i++)
            {
                List<int> pp = ks[i];

                DijkstraShotestWay shortWay = new DijkstraShotestWay();
                result.ShortestWays[i] = shortWay;
                // Keys are the DijkstraIds, so IndexOfKey maps an id back to its joint; the last
                // id in a path is its end.
                shortWay.target = _jointList.Values[_jointList.IndexOfKey(pp[pp.Count-1])];

                foreach (var p in pp)
                    shortWay.path.Add(_jointList.Values[_jointList.IndexOfKey(p)]);
            }


            // Turns each consecutive pair of joints in a path into the matrix bridge between them,
            // so a path of n joints yields n - 1 bridges.
            foreach (var shortestWay in result.ShortestWays)
            {
                for (int i = 1; i < shortestWay.path.Count; ++i)
                {
                    DijkstraTraceBridge bridge = _dijkstra.Matrix[
                        shortestWay.path[i - 1].DijkstraId,
                        shortestWay.path[i].DijkstraId];

                    // The search only steps along non-null cells, so a null here means the path
                    // and the matrix disagree, and the call fails.
                    if (bridge == null)
                        throw new Exception("Bridge not found!!!");
                    shortestWay.bridges.Add(bridge);
                }
            }

            return result;
        }
        
        private List<DijkstraTraceBridge> GetTraceBridges(IDijkstraJoint fJoint)
        {
            List<DijkstraTraceBridge> bridges = new List<DijkstraTraceBridge>();

            // fJoint must also be a Node; its neighbours come from its Nodes list.
            Node fNode = fJoint as Node;
            foreach (Node n in fNode.Nodes)
            {
                // A neighbour counts only if it is a segment linked to exactly two nodes; the
                // bridge then leads to whichever of the two is not fJoint.
                IDijkstraSegment segment = n as IDijkstraSegment;
                if (segment != null && n.Nodes.Count == 2)
                {
                    DijkstraTraceBridge pin_pin = new DijkstraTraceBridge();
                    pin_pin.fJoint = fJoint;

                    if (n.Nodes[0] != fJoint)
                        pin_pin.sJoint = n.Nodes[0] as IDijkstraJoint;
                    else
                        pin_pin.sJoint = n.Nodes[1] as IDijkstraJoint;

                    pin_pin.segment = segment;
                    // Length is read once here, so a later change to a segment's Length reaches
                    // the search only after Init runs again.
                    pin_pin.len = segment.Length;

                    // Ends that are not IDijkstraJoint come out of the as cast as null, and their
                    // bridges are dropped.
                    if (pin_pin.fJoint != null && pin_pin.sJoint != null)
                        bridges.Add(pin_pin);
                }
            }

            return bridges;
        }
    }
    
    /// <summary>
    /// One result of DoDijkstra: path runs from the start to target, and bridges holds the link
    /// between each pair of consecutive path entries.
    /// </summary>
    public class DijkstraShotestWay
    {
        public IDijkstraJoint target;
        public List<IDijkstraJoint> path = new List<IDijkstraJoint>();
        public List<DijkstraTraceBridge> bridges = new List<DijkstraTraceBridge>();
    }

    /// <summary>
    /// Directed link from fJoint to sJoint across segment, with len copied from the segment.
    /// </summary>
    public class DijkstraTraceBridge
    {
        public IDijkstraJoint fJoint;
        public IDijkstraJoint sJoint;
        public IDijkstraSegment segment;
       
        /// <summary>
        /// A null filter accepts every bridge; otherwise the segment decides whether it belongs to
        /// the given way.
        /// </summary>
        internal bool IsContains(object filterObject)
        {
            if (filterObject == null)
                return true;

            return (segment.IsWayByGroup(filterObject));
        }
        /// <summary>
        /// -1 means no length; both matrix searches treat a length of -1 as no link.
        /// </summary>
        public double len = -1;
    }
}
