/*
 * Rebuilds an integer queue without any copy of one value, keeping the rest in order; the input
 * queue is left empty.
 */
using System.Collections.Generic;

namespace Galmeria.Common.Nets
{
    internal static class QueueExtension
    {
        /// <summary>
        /// Example: the queue 4, 7, 4, 2 without 4 becomes 7, 2.
        /// </summary>
        public static Queue<int> ExcludeVertex(this Queue<int> queue, int v2)
        {
            var result = new Queue<int>();
            while (queue.Count > 0)
            {
                var v = queue.Dequeue();
                if (v != v2)
                {
                    result.Enqueue(v);
                }
            }
            return result;
        }
    }
}
