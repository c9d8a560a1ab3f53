/*
 * Walks the chain a-b-c from a, then from c, and checks that c keeps one edge to b and b one edge
 * to a.
 */
using Galmeria.Common.Nets;
using Xunit;

namespace Galmeria.Studio.Tests
{
    public class DfsIteratorTests
    {
        private class Walk : DfsIterator
        {
            public void Run(Node start)
            {
                // Reset precedes every Start, so the walk from c does not inherit the first walk's
                // markers.
                Node.resetIterMarkers();
                Start(start);
            }
        }

        [Fact]
        public void DfsIterator_SecondWalkFromAnotherNode_KeepsTheLinks()
        {
            //   a - b - c, walked from a, then again from c
            Node a = new Node(), b = new Node(), c = new Node();
            a.Nodes.Add(b);
            b.Nodes.Add(c);
            var walk = new Walk();
            walk.Run(a);

            walk.Run(c);

            Assert.Single(c.Edges);
            Assert.Same(b, c.Edges[0].Target);
            Assert.Single(b.Edges);
            Assert.Same(a, b.Edges[0].Target);
        }
    }
}
