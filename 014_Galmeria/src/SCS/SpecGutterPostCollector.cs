/*
 * Adds mount posts to a specification. From the incoming objects it takes each gutter canal that
 * sits on a trace and has a mount system, and collects the distinct traces per mount system. For
 * each system a nested structure links traces into runs through nodes where exactly one nearly
 * collinear gutter trace continues. It then counts posts per run from length, segment joints and
 * placed posts. Only the objects from the mount system's GetPost are returned, and the instance
 * dictionary is cleared at the start of every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.CAE;

namespace Galmeria.SCS
{
    public class SpecGutterPostCollector : IExtraObjectCollector
    {
        public System.Collections.Generic.List<IDbSpecificationObject> CollectObjects(List<IDbSpecificationObject> objList)
        {
            _dic.Clear();
            List<IDbSpecificationObject> postList = new List<IDbSpecificationObject>();
            foreach (object item in objList)
            {
                ScsGutterCanal utility = item as ScsGutterCanal;
                if (utility == null)
                    continue;

                ITraceObject trace = utility.ParentObject as ITraceObject;
                if (trace == null)
                    continue;

                DbGcMountSystem mountSystem = utility.Db;
                if (mountSystem == null)
                    continue;

                MountPostStructure mountStruct;
                // There is one structure per mount system; a trace carrying several canals of the
                // same system is stored once because of the Contains check below.
                if (!_dic.TryGetValue(mountSystem, out mountStruct))
                {
                    mountStruct = new MountPostStructure(mountSystem);
                    _dic.Add(mountSystem, mountStruct);
                }

                if (!mountStruct.Traces.Contains(trace))
                {
                    mountStruct.Traces.Add(trace);
                }
            }

            //возможно есть параллельные трассы
            foreach (var mountStruct in _dic.Values)
            {
                // Build must run before GetPosts, which reads the trace groups Build fills.
                mountStruct.Build();
                postList.AddRange(mountStruct.GetPosts());
            }
            return postList;
        }

        private IDictionary<DbGcMountSystem, MountPostStructure> _dic = new Dictionary<DbGcMountSystem, MountPostStructure>();

        #region
        private class MountPostStructure
        {
            public MountPostStructure(DbGcMountSystem mSystem)
            {
                this.Traces = new List<ITraceObject>();
                this.ProceededTraces = new List<ITraceObject>();
                this.MountSystem = mSystem;
            }

            public List<ITraceObject> Traces { get; private set; }

            /// <summary>
            /// Each inner list is one run of traces linked by Build; ProceededTraces keeps a trace
            /// from being added to a second run.
            /// </summary>
            private List<List<ITraceObject>> _dic = new List<List<ITraceObject>>();
            private List<ITraceObject> ProceededTraces { get; set; }

            public List<IDbSpecificationObject> GetPosts()
            {
                double post = 0;
                foreach (List<ITraceObject> traceGroup in _dic)
                {
                    double localLenthCount = 0, localPostCount = 0;
                    int segCount = 0, postCount = 0;
                    foreach (ITraceObject trace in traceGroup)
                    {
                        if (trace is ScsTrace)
                        {
                            ScsTrace scsTrace = trace as ScsTrace;
                            var mps = scsTrace.MountGutterPosts;
                            // A trace with explicitly placed posts contributes exactly their count
                            // and nothing from its length or segments.
                            if (mps.Count > 0)
                            {
                                postCount += mps.Count;
                                continue; //подсчет стоек ведется по стойкам
                            }

                            if (CaeApplication.ApplicationType == ApplicationTypeEnum.Cable)
                            {
                                var koefx = scsTrace.KnsWrapper.MountFreq;
                                // In the Cable application each trace adds length / MountFreq /
                                // 1000: a length of 6000 with a MountFreq of 2 adds 3.
                                localLenthCount += scsTrace.Length / koefx / 1000;
                            }
                            // Each inner joint of a trace, SegmentCount - 1 of them, is later
                            // charged two posts.
                            segCount += scsTrace.SegmentCount - 1;
                        }
                        else
                        {
                            if (CaeApplication.ApplicationType == ApplicationTypeEnum.Cable)
                            {
                                var koefx = (trace.CanalList[0] as ScsCanal).MountFreq;
                                localLenthCount += trace.Length / koefx / 1000;
                            }
                        }

                        localPostCount += trace.Length;
                    }

                    localPostCount = (int)(localPostCount);

                    // In Cable mode a run summing to 3 becomes ceiling(3 + 1) = 4. Otherwise the
                    // truncated total length is spread by PostDistance: 5500 with PostDistance 1.5
                    // gives 5500 / 1.5 / 1000 + 1 ≈ 4.67, rounded up to 5. A zero total leaves 0
                    // in either case.
                    if (CaeApplication.ApplicationType == ApplicationTypeEnum.Cable)
                    {
                        if (localLenthCount > 0)
                            localLenthCount = Math.Ceiling(localLenthCount + 1);
                    }
                    else
                    {
                        if (localPostCount > 0)
                            localLenthCount = Math.Ceiling(localPostCount / this.MountSystem.PostDistance / 1000 + 1);
                    }

                    // Joints and explicit posts are added after rounding: a run of 5 with one
                    // three-segment trace (two joints) and no placed posts ends at 5 + 4 = 9.
                    localLenthCount += segCount * 2;
                    localLenthCount += postCount;

                    post += localLenthCount;
                }

                // GetPost receives the total over all runs and supplies the objects returned.
                return this.MountSystem.GetPost(post);
            }

            DbGcMountSystem MountSystem { get; set; }

            internal void Build()
            {
                // Both lists are reset so that repeated Build calls start from scratch; the order
                // of Traces decides which trace seeds each run.
                this.ProceededTraces.Clear();
                _dic.Clear();

                foreach (ITraceObject trace in this.Traces)
                {
                    if (this.ProceededTraces.Contains(trace)) continue;
                    List<ITraceObject> traceList = new List<ITraceObject>();
                    _dic.Add(traceList);
                    traceList.Add(trace);
                    
                    this.BuildNext(trace, traceList, new GlobalId());
                }
            }

            private void BuildNext(ITraceObject trace, List<ITraceObject> gcList, GlobalId prevNode)
            {
                // Traces that are not AcadObject are neither walked nor marked as processed, so
                // they stay single-trace runs.
                if (!(trace is AcadObject)) return;
                if (this.ProceededTraces.Contains(trace)) return;

                this.ProceededTraces.Add(trace);
                var nodes = this.GetNodes(trace as AcadNode);
                foreach (var node in nodes)
                {
                    // Skips the node the walk arrived through, so the recursion only moves
                    // forward; the seed trace passes a new GlobalId here.
                    if (node == prevNode)
                        continue;

                    List<ITraceObject> nextTraces = new List<ITraceObject>();
                    var list = this.GetNextTracesFromNode(node, (trace as AcadObject).Net);
                    foreach (ITraceObject nextTrace in list)
                    {
                        // Candidates are other traces at the node with exactly one canal whose Db
                        // is a mount system of any kind; the same-system check comes later.
                        if (nextTrace != null && nextTrace != trace && nextTrace.CanalList.Count == 1)
                        {
                            var canal = nextTrace.CanalList[0] as ScsCanal;
                            if (canal.Db is DbGcMountSystem)
                                nextTraces.Add(nextTrace);
                        }
                    }

                    // With zero candidates, or with a branch of two or more, the run stops at this
                    // node.
                    if (nextTraces.Count == 1)
                    {
                        var nextTrace = nextTraces[0];
                        if (!this.ProceededTraces.Contains(nextTrace))
                        {
                            ScsCanal nextCanal = null;
                            if (nextTrace.CanalList.Count == 1)
                                nextCanal = nextTrace.CanalList[0] as ScsCanal;
                            // The run continues only when the next trace's canal uses this same
                            // mount system, or when it has no single canal.
                            if (nextCanal == null || nextCanal.Db == this.MountSystem)
                            {
                                // Even a single matching continuation joins the run only if it is
                                // nearly collinear with the current trace at this node.
                                if (this.IsParallelTraces(trace, nextTrace, node))
                                {
                                    gcList.Add(nextTrace);
                                    this.BuildNext(nextTrace, gcList, node);
                                }
                            }
                        }
                    }
                }
            }

            private bool IsParallelTraces(ITraceObject trace, ITraceObject nextTrace, GlobalId nodeId)
            {
                var ther1 = trace as ScsTrace;
                var ther2 = nextTrace as ScsTrace;
                if (ther1 == null)
                    return false;
                if (ther2 == null)
                    return false;

                
                // Each trace's connection point at the shared node selects which end vector
                // FittingData returns for comparison.
                var Index1 = ToolwareModule.AcadServices.GraphIterator.getCpIndexByNode(nodeId, ther1.AcId);
                var Index2 = ToolwareModule.AcadServices.GraphIterator.getCpIndexByNode(nodeId, ther2.AcId);


                var v1 = FittingData.GetTraceEndInfo(ther1.AcId, Index1);
                var v2 = FittingData.GetTraceEndInfo(ther2.AcId, Index2);
                var ang = ToolwareModule.AcadServices.MathService.angleToVector(v1, v2);
                // Parallel means within 10 degrees of a straight line either way. 175° (about
                // 3.054 rad) exceeds π minus 10° (about 2.967), and 5° is under 0.175, but 90°
                // fails both checks.
                if (ang > Math.PI - Math.PI / 180 * 10)
                    return true;
                if (ang < Math.PI / 180 * 10)
                    return true;

                return false;
            }

            /// <summary>
            /// Returns every trace object attached to the node, including the trace the caller came
            /// from; ids that do not open as ITraceObject in the net are dropped.
            /// </summary>
            private List<ITraceObject> GetNextTracesFromNode(GlobalId nodeId, AcadNet acadNet)
            {
                GlobalId[] out1, out2;
                ToolwareModule.AcadServices.GraphIterator.getNodeObjects(out out1, out out2, nodeId);
                var ids = new List<GlobalId>();
                ids.AddRange(out1);
                ids.AddRange(out2);

                List<ITraceObject> list = new List<ITraceObject>();
                foreach (var id in ids)
                {
                    var obj = acadNet.OpenObject(id) as ITraceObject;
                    if (obj != null)
                        list.Add(obj);
                }
                return list;
            }

            private List<GlobalId> GetNodes(AcadNode acadNode)
            {
                List<GlobalId> akadNodeList = new List<GlobalId>();
                if (acadNode == null)
                    return akadNodeList;

                if (acadNode.AcId.IsNull) return akadNodeList;

                GlobalId[] nodesOut = ToolwareModule.AcadServices.GraphIterator.getNodes(acadNode.AcId);
                akadNodeList.AddRange(nodesOut);
                return akadNodeList;
            }
        }
        #endregion
    }
}
