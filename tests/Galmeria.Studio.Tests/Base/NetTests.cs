/*
 * Runs DijkstraAlgorithm over a four-joint net built in the tests themselves. Joint and Segment
 * derive from Node and implement the algorithm's joint and segment interfaces. Each Segment adds
 * its two joints to its own Nodes. BuildNet wires a–b–c–d plus a long a–c link and calls Init.
 * Each test then runs DoDijkstra from a, optionally with a group filter, and reads the way to a
 * target.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.Common.Nets;
using Xunit;

namespace Galmeria.Studio.Tests.Base
{
    public class NetTests
    {
        private class Joint : Node, IDijkstraJoint
        {
            public Joint(string name) { Name = name; }
            public string Name { get; }
            public int DijkstraId { get; set; }
        }

        private class Segment : Node, IDijkstraSegment
        {
            private readonly string _group;

            public Segment(Joint from, Joint to, double length, string group = "main")
            {
                Length = length;
                _group = group;
                Nodes.Add(from);
                Nodes.Add(to);
            }

            public double Length { get; }
            /// <summary>
            /// The filter object is cast to string and compared with this segment's group, "main"
            /// or "spare".
            /// </summary>
            public bool IsWayByGroup(object group) => (string)group == _group;
        }

        //   a --1-- b --1-- c --1-- d,   a --5-- c (the short a-b-c leg is a "spare" way)
        private static (List<Joint> joints, DijkstraAlgorithm dijkstra) BuildNet()
        {
            var joints = new[] { "a", "b", "c", "d" }.Select(n => new Joint(n)).ToList();
            // The new segments are not kept in variables; each is tied to its joints only through
            // the Nodes list its constructor fills.
            new Segment(joints[0], joints[1], 1, "spare");
            new Segment(joints[1], joints[2], 1, "spare");
            new Segment(joints[0], joints[2], 5);
            new Segment(joints[2], joints[3], 1);
            var dijkstra = new DijkstraAlgorithm();
            dijkstra.Init(joints, null);
            return (joints, dijkstra);
        }

        /// <summary>
        /// Concatenates the names of the joints on the way, for example "abcd".
        /// </summary>
        private static string Path(DijkstraResult result, Joint target) =>
            string.Concat(result.GetWay(target).path.Cast<Joint>().Select(j => j.Name));

        [Fact]
        public void DoDijkstra_FindsTheShortestPath()
        {
            var (joints, dijkstra) = BuildNet();

            var result = dijkstra.DoDijkstra(joints[0]);

            // Without a filter, a–b–c–d costs 1+1+1 = 3 against 5+1 = 6 for a–c–d, so the
            // three-segment way wins.
            Assert.Equal("abcd", Path(result, joints[3]));
            Assert.Equal(3, result.GetWay(joints[3]).bridges.Count);
        }

        [Fact]
        public void DoDijkstra_WithFilter_UsesOnlySegmentsOfThatGroup()
        {
            var (joints, dijkstra) = BuildNet();
            // With "main" only the a–c (5) and c–d (1) segments pass IsWayByGroup, so the way to d
            // must be a–c–d.
            dijkstra.FilterObject = "main";

            var result = dijkstra.DoDijkstra(joints[0]);

            Assert.Equal("acd", Path(result, joints[3]));
            // b is reachable only over "spare" segments: its way ends at the start joint.
            Assert.Null(result.GetWay(joints[1]));
        }
    }
}
