/*
 * Sparse square table of bridges for the route search. Each row has one dictionary, which maps a
 * column index to the bridge from that row's joint to the column's joint. The row count is fixed
 * at construction, and the two-index setter merges bridges instead of overwriting them.
 */
using System.Collections.Generic;
using Guard;

namespace Galmeria.Common.Nets
{
    internal sealed class PhantomMatrix
    {
        private readonly List<Dictionary<int, IDijkstraTraceBridge>> _xList;
        public PhantomMatrix(int dimension)
        {
            _xList = new List<Dictionary<int, IDijkstraTraceBridge>>(dimension);
            for (var i = 0; i < dimension; i++)
            {
                _xList.Add(new Dictionary<int, IDijkstraTraceBridge>());
            }
        }

        public Dictionary<int, IDijkstraTraceBridge> this[int i] => _xList[i];

        public IDijkstraTraceBridge? this[int i, int j]
        {
            // An empty cell reads as null.
            get => this[i].TryGetValue(j, out var bridge) ? bridge : null;
            set
            {
                var bridges = this[i];

                // Null assignments are ignored, so this setter cannot clear a cell.
                if (value == null)
                {
                    return;
                }
                // Example: setting cell [0,3] to a, then b, then c stores a, then a
                // MultipleDijkstraTraceBridge holding a and b, then that same holder with c added.
                if (!bridges.TryGetValue(j, out var dijkstraTraceBridge))
                {
                    bridges[j] = value;
                }
                else
                {
                    if (dijkstraTraceBridge is MultipleDijkstraTraceBridge multiBridge)
                    {
                        multiBridge.AddBridge(value);
                    }
                    else
                    {
                        var multipleBridge = new MultipleDijkstraTraceBridge();
                        if (dijkstraTraceBridge != null)
                        {
                            multipleBridge.AddBridge(dijkstraTraceBridge);
                        }
                        multipleBridge.AddBridge(value);
                        bridges[j] = multipleBridge;
                    }
                }
            }
        }
    }
}
