/*
 * Keeps the adjacency of a graph as one dictionary per vertex, mapping a target index to the
 * DijkstraTraceBridge that leads there, and runs shortest-path searches over it. Init must run
 * first to create the rows. DoDei and DoDei2 both return, for each vertex, the list of indices
 * from the start to that vertex. Both skip bridges that are null, rejected by FilterObject or of
 * length -1. DoDei relaxes through a FIFO queue and handles a vertex again whenever its distance
 * drops. DoDei2 marks vertices as final and picks the next closest one by a linear scan.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.Common.Nets
{
    /// <summary>
    /// Общая матрица связей для Дейкстры. Только для функции DoDei возвращает список наикратчаших
    /// путей. 
    /// </summary>
    public sealed class DijkstraMatrix
    {
        /// <summary>
        /// Replaces the matrix with Dimension empty rows, discarding every bridge set before.
        /// </summary>
        public void Init(int dim)
        {
            Dimension = dim;
            Matrix=new PhantomMatrix();
            Matrix.Init(Dimension);
        }

        public int Dimension {get; set;}
        internal PhantomMatrix Matrix {get; private set;}

        public object FilterObject {get;set;}
                
        public List<int>[] DoDei2(int startPoint)
        {
            double[] distance = new double [Dimension];
            bool [] mrk = new bool[Dimension];
            distance[startPoint] = 0; mrk[startPoint] = true;
            int c = startPoint;
            List<int>[] pathes = new List<int>[Dimension];
            
            for (int j = 0; j < Dimension; j++)
            {
                pathes[j] = new List<int>();
                pathes[j].Add(startPoint);
                distance[j] = double.MaxValue;
            }
            
            distance[startPoint] = 0;

            // Dimension rounds: each relaxes the bridges of the current vertex c, then marks the
            // closest unmarked vertex as the next c.
            for (int i = 0; i < Dimension; i++)
            {
                var dc = Matrix[c];

                foreach (var kvp in dc)
                {
                    int next_j = kvp.Key;
                    DijkstraTraceBridge bridge = kvp.Value;

                    double len = -1;
                    if (bridge!=null && bridge.IsContains(FilterObject))
                        len = bridge.len;

                    // Marked vertices are final and are not relaxed again. Example: with
                    // distance[c] = 3 and len = 2, a neighbour at 10 drops to 5, and its path
                    // becomes c's path plus the neighbour.
                    if (len!=-1 && !mrk[next_j] && distance[next_j] > distance[c] + len)
                    {
                        distance[next_j] = distance[c] + len;

                        pathes[next_j].Clear();
                        pathes[next_j].AddRange(pathes[c]);
                        pathes[next_j].Add(next_j);
                    }
                }
                
                // min starts at Int32.MaxValue, below the double.MaxValue of unreached vertices,
                // so those are never picked; when nothing closer remains, c stays unchanged and is
                // marked again.
                double min = Int32.MaxValue;
                for (int j = 0; j < Dimension; j++)
                {
                    if (!mrk[j] && min > distance[j])
                    {
                        min = distance[j];
                        c = j;
                    }
                }

                mrk[c] = true;
            }
            return pathes;
        }

        /// <summary>
        /// Label-correcting search: a vertex is queued each time its distance improves, so a vertex
        /// may be expanded more than once.
        /// </summary>
        public List<int>[] DoDei(int startPoint)
        {
            List<int>[] pathes = new List<int>[Dimension];
            Queue<int> queue = new Queue<int>();
            double[] distance = new double[Dimension];

            for (int j = 0; j < Dimension; j++)
            {
                // Every path begins with the start index, so an unreachable vertex keeps just that
                // one entry.
                pathes[j] = new List<int>() {startPoint};
                distance[j] = double.PositiveInfinity;
            }

            distance[startPoint] = 0;
            queue.Enqueue(startPoint);
            
            while (queue.Count > 0)
            {
                int c = queue.Dequeue();

                foreach (KeyValuePair<int, DijkstraTraceBridge> kvp in Matrix[c])
                {
                    int next_j = kvp.Key;
                    DijkstraTraceBridge bridge = kvp.Value;

                    double len = -1;
                    if( bridge!=null && bridge.IsContains(FilterObject))
                        len=bridge.len;

                    // Example: from 0 with bridges 0→1 of length 5, 0→2 of length 1 and 2→1 of
                    // length 1, vertex 1 first gets 5 via 0, then vertex 2 lowers it to 2, and its
                    // path becomes 0, 2, 1.
                    if (len!=-1 && distance[next_j] > distance[c] + len)
                    {
                        // A vertex that already has a finite distance may still be waiting in the
                        // queue; it is taken out first so that it is not queued twice.
                        if (!double.IsPositiveInfinity(distance[next_j]))
                        {
                            Queue<int> newQueue = new Queue<int>();
                            while (queue.Count > 0)
                            {
                                int p = queue.Dequeue();
                                if (p != next_j)
                                    newQueue.Enqueue(p);
                            }
                            queue = newQueue;
                        }

                        distance[next_j] = distance[c] + len;

                        // The path is copied, not shared, so a later change to pathes[c] does not
                        // alter it.
                        pathes[next_j].Clear();
                        pathes[next_j].AddRange(pathes[c]);
                        pathes[next_j].Add(next_j);

                        queue.Enqueue(next_j);
                    }
                }
            }

            return pathes;
        }
    }

    /// <summary>
    /// Помощник для Дейкстровой матрицы.
    /// </summary>
    internal sealed class PhantomMatrix
    {
        /// <summary>
        /// One dictionary per row; an absent key stands for no bridge, so only existing links take
        /// space.
        /// </summary>
        List<Dictionary<int, DijkstraTraceBridge>> _xList = new List<Dictionary<int, DijkstraTraceBridge>>();


        public void Init(int dim)
        {
            Dimension = dim;
            _xList.Clear();
            for (int k = 0; k < dim; k++)
                _xList.Add(new Dictionary<int, DijkstraTraceBridge>());
        }

        public int Dimension { get; set; }

        /// <summary>
        /// Returns the live row dictionary, which the searches iterate to get a vertex's outgoing
        /// bridges; an index outside 0..Dimension-1 throws.
        /// </summary>
        public Dictionary<int, DijkstraTraceBridge> this[int i]
        {
            get
            {
                return _xList[i];
            }
        }

        /// <summary>
        /// Reading an absent cell gives null instead of throwing. Writing adds or replaces, so a
        /// later bridge for the same pair wins; a stored null is skipped by the searches.
        /// </summary>
        public DijkstraTraceBridge this[int i, int j]
        {
            get
            {
                var dict = this[i];
                if (!dict.ContainsKey(j))
                    return null;

                return dict[j];
            }
            set
            {
                var dict = this[i];
                if (!dict.ContainsKey(j))
                    dict.Add(j, value);
                else
                    dict[j] = value;
            }
        }
    }

}
