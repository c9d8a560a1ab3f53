/*
 * Groups the bridges found between one ordered pair of joints and offers the cheapest of them to
 * the shortest-route search. PhantomMatrix creates one as soon as a second bridge lands in the
 * same cell.
 */
using System.Collections.Generic;
using Guard;

namespace Galmeria.Common.Nets
{
    public sealed class  MultipleDijkstraTraceBridge : IDijkstraTraceBridge
    {
        private readonly List<IDijkstraTraceBridge> _bridges = new List<IDijkstraTraceBridge>();
        
        public void AddBridge(IDijkstraTraceBridge dijkstraTraceBridge)
        {
            Guard.ThrowIf.Argument.IsNull(dijkstraTraceBridge, nameof(dijkstraTraceBridge));
            
            // A bridge already held, by Equals, is ignored, so adding the same bridge twice keeps
            // a single copy.
            if (!_bridges.Contains(dijkstraTraceBridge))
            {
                _bridges.Add(dijkstraTraceBridge);
            }
        }
        
        /// <summary>
        /// Returns null with a NaN cost when no inner bridge is usable. While the held cost is NaN,
        /// any non-null bridge is taken whatever its cost. After that, a bridge replaces it only
        /// with a strictly lower, non-NaN cost, so ties keep the earlier one. For example, costs 4,
        /// 3, 3 select the first 3.
        /// </summary>
        public DijkstraTraceBridge? GetBridgeMinCost(object? filter, out double cost)
        {
            cost = double.NaN;
            DijkstraTraceBridge? bridge = null;
            foreach (var dijkstraTrace in _bridges)
            {
                var dijkstraBridge = dijkstraTrace.GetBridgeMinCost(filter, out var dijkstraCost);
                if (dijkstraBridge == null)
                {
                    continue;
                }
                if (double.IsNaN(cost))
                {
                    bridge = dijkstraBridge;
                    cost = dijkstraCost;
                }
                else if (!double.IsNaN(dijkstraCost))
                {
                    if (dijkstraCost < cost)
                    {
                        cost = dijkstraCost;
                        bridge = dijkstraBridge;
                    }
                }
            }
            return bridge;
        }
    }
}
