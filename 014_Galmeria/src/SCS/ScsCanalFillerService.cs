/*
 * Runs DoGrooming on every wire trace segment, either from a whole AcadNet or from a given
 * sequence of trace objects. In both overloads, nodes or objects that do not implement
 * IScsWireTraceSegment are skipped.
 */
using System.Collections.Generic;
using Galmeria.ModuleBase;
using Galmeria.Common.Nets;
using Galmeria.Acad;

namespace Galmeria.SCS
{
    /// <summary>
    /// Заполняет каналы в trace-объектах.
    /// </summary>
    public class ScsCanalFillerService : CwComponent
    {
        /// <summary>
        /// Collects all matching nodes into a list first and grooms them afterwards. This way no
        /// DoGrooming call runs while net.Nodes is still being enumerated.
        /// </summary>
        public void FillCanals(AcadNet net)
        {
            List<IScsWireTraceSegment> wireTraceSegments = new List<IScsWireTraceSegment>();

            foreach (Galmeria.Common.Nets.INode node in net.Nodes)
            {
                IScsWireTraceSegment wireTraceSegment = node as IScsWireTraceSegment;
                if (wireTraceSegment != null)
                {
                    wireTraceSegments.Add(wireTraceSegment);
                }
            }

            foreach (IScsWireTraceSegment wireTraceSegment in wireTraceSegments)
            {
                FillCanal(wireTraceSegment);
            }
        }

        /// <summary>
        /// Grooms each segment as soon as it is met during enumeration, unlike the net overload,
        /// which collects first.
        /// </summary>
        public void FillCanals(IEnumerable<ITraceObject> traceObjects)
        {
            foreach (ITraceObject traceObject in traceObjects)
            {
                IScsWireTraceSegment wireTraceSegment = traceObject as IScsWireTraceSegment;
                if (wireTraceSegment != null)
                {
                    FillCanal(wireTraceSegment);
                }
            }
        }

        /// <summary>
        /// Filling a segment's canals consists only of calling its DoGrooming.
        /// </summary>
        private void FillCanal(IScsWireTraceSegment wireSegment)
        {
            wireSegment.DoGrooming();
        }
    }
}
