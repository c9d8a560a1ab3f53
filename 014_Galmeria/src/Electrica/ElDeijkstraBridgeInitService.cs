/*
 * Tidies each net as it loads, in two passes over the same net's nodes. The first pass deletes
 * group segments whose Group is null. The second rebuilds every trace segment's Groups list from
 * the group segments under its trace's canal and marks whether the segment belongs to a real
 * trace. The handler is attached to a static event in initialize, so it runs for every net loaded
 * after that call.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;
using Galmeria.SCS;

namespace Galmeria.Electrica
{
    public class ElDeijkstraBridgeInitService : CwComponent
    {
        public override int initialize()
        {
            AcadNet.OnLoadNet += OnLoadNet;
            return base.initialize();
        }

        private void OnLoadNet(object sender, EventArgs arg)
        {
            var net = sender as AcadNet;
            if (net == null)
                return;
 
            DeleteEmtyGs(net);
            FillTraceSegmentsByGroupInfo(net);
        }

        private void DeleteEmtyGs(AcadNet net)
        {
            var gSegments = new List<ElGroupSegment>();
            // Deletions are collected first and run after both loops, so Delete is never called
            // while net.Nodes is being enumerated.
            var gForDelete = new List<ElGroupSegment>();
            foreach (var node in net.Nodes)
            {
                if (node is ElGroupSegment)
                {
                    var gs = node as ElGroupSegment;
                    gSegments.Add(gs);
                }
            }
            foreach (var groupSegment in gSegments)
            {
                if (groupSegment.Group == null)
                    gForDelete.Add(groupSegment);
            }
            foreach (var groupSegment in gForDelete)
            {
                groupSegment.Delete();
            }
        }

        private void FillTraceSegmentsByGroupInfo(AcadNet net)
        {
            foreach (var node in net.Nodes)
            {
                var segment = node as ScsTraceSegment;
                if (segment != null)
                {
                    // Groups is cleared on every load, so no group survives from an earlier pass.
                    // A trace that has no canal ends with an empty list but is still marked as a
                    // non-object segment.
                    segment.Groups.Clear();
                    var trace = segment.RealTrace as ScsTrace;
                    if (trace != null)
                    {
                        segment.IsObjectSegment = false;
                        var canal = trace.GetChild<ScsCanal>(typeof (ScsCanal));
                        if (canal != null)
                        {
                            var groupSegments = canal.GetChildren<ElGroupSegment>(typeof (ElGroupSegment));
                            foreach (var gs in groupSegments)
                            {
                                // Group segments under the canal whose Group is null are skipped,
                                // so only real groups enter the list.
                                if (gs.Group != null)
                                    segment.Groups.Add(gs.Group);
                            }
                        }
                    }
                    else
                    {
                        // Any segment whose RealTrace is not an ScsTrace, including null, is
                        // flagged as an object segment and keeps an empty Groups list.
                        segment.IsObjectSegment = true;
                    }
                }
            }
        }
    }
}
