/*
 * Builds the in-memory net from drawing objects in a fixed order. Load resets the shared lists,
 * then opens every object of every registered type from the bank, optionally limited to one paper.
 * It then attaches joints to each non-joint object and splits traces into segments. For 2D nets it
 * also passes each vertical trace to a subclass hook before far-link processing and saving. The
 * lists and _curNet hold state only during one Load call and are cleared in its finally block, and
 * Status is dropped after the first load.
 */
using Galmeria.Common.Nets;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.Acad
{
    public abstract class AcadBaseNetBuilderHelper
    {
        protected List<AcadObject> netObjects = new List<AcadObject>();
        protected AcadNet _curNet = null;
        protected List<ITraceVertical> vertTraces = new List<ITraceVertical>();
        protected List<AcadObject> pipeTraces = new List<AcadObject>();
        protected List<TraceBridgeInfo> _tbList = new List<TraceBridgeInfo>();
        /// <summary>
        /// Paper filter read by LoadObjects; int.MinValue means objects of every paper are loaded,
        /// and the three-argument Load sets another value only for the length of one call.
        /// </summary>
        private int paperIdForLoad = int.MinValue;
        private IGraphIterator GraphIter { get { return ToolwareModule.AcadServices.GraphIterator; } }
        private AcadNetService NetService { get { return ToolwareModule.NetService; } }
        public Galmeria.Studio.UI.IStatus Status;
        protected AcadBaseNetBuilderHelper(Galmeria.Studio.UI.IStatus status)
        {
            Status = status;
        }

        public void Load(AcadNet net, bool is3D, int paperId)
        {
            // The finally restores the no-filter value even if loading throws, so a later
            // two-argument Load is not limited to this paper.
            try
            {
                paperIdForLoad = paperId;
                Load(net, is3D);
            }
            finally
            {
                paperIdForLoad = int.MinValue;
            }
        }

        public void Load(AcadNet net, bool is3D)
        {
            System.GC.Collect();

            _curNet = net;
            net.StartPerfomanceMeasure();
            DbEmptyObjectManager.RefreshEmptyObjects();

            InitNetBuilding();

            net.DoPerfomanceRecord("LoadNet Init");

            // Failures in this block are logged and not rethrown. The lists are still cleared, and
            // OnLoadNet below is raised even for a partly built net.
            try
            {
                LoadObjects();
                net.DoPerfomanceRecord("LoadNet Load");

                if (AcadNet.OnLoadObjects != null)
                    AcadNet.OnLoadObjects(net, EventArgs.Empty);

                // Joints are attached only after all objects are open and OnLoadObjects
                // subscribers have run; passing true splits each trace into segments.
                LoadObjectsJoints(true);

                net.SynchronizeAllObjectsRefs();

                net.DoPerfomanceRecord("LoadNet LoadJ");

                // Vertical-trace processing and saving of modified objects happen only for 2D
                // nets. The base ProcessVerticalTrace throws, so without an override a 2D load
                // stops at the first vertical trace and the exception is only logged.
                if (!is3D)
                {
                    SetStatusBarMax(vertTraces.Count);

                    foreach (var vertTrace in vertTraces)
                    {
                        StepStatusBar();
                        ProcessVerticalTrace(vertTrace);
                    }

                    ProcessFarLinks2D(vertTraces);
                    _curNet.SaveMeModifiedObjects();
                }
                else
                {
                    ProcessFarLinks3D(vertTraces);
                }
                net.DoPerfomanceRecord("LoadNet DoVT");

            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }
            finally
            {
                _curNet = null;
                _tbList.Clear();
                netObjects.Clear();
                vertTraces.Clear();
                pipeTraces.Clear();

                ResetStatusBar();

            }

            if (AcadNet.OnLoadNet != null)
                AcadNet.OnLoadNet(net, EventArgs.Empty);

            net.EndPerfomanceMeasure("LoadNet All");
        }



        protected void InitNetBuilding()
        {
            _tbList.Clear();
            netObjects.Clear();
            vertTraces.Clear();
            pipeTraces.Clear();

            SetLoadStatusBar();
        }

        protected void LoadObjects()
        {
            List<GlobalId> wrongGids = new List<GlobalId>();

            ToolwareModule.AcadServices.Bank.loadBank();
            SetStatusBarMax(ToolwareModule.UgoTypes.GetTypeCount());
            var tids = ToolwareModule.UgoTypes.GetTypeIds();
            HashSet<GlobalId> gids = new HashSet<GlobalId>();
            // Each type id yields its GlobalIds from the bank. All of them go into gids, including
            // ids skipped by the paper filter, and the whole set is synchronized at the end with
            // false.
            foreach (int tid in tids)
            {
                StepStatusBar();
                var rawType = ToolwareModule.AcadServices.Bank.getBankColl(tid);
                if (rawType != null)
                {
                    gids.UnionWith(rawType);
                    foreach (GlobalId gid in rawType)
                    {
                        if (paperIdForLoad == int.MinValue || gid.paperId == paperIdForLoad)
                        {
                            AcadNode acadObj;
                            
                            try
                            {
                                acadObj = _curNet.OpenObject(gid) as AcadNode;
                            }
                            catch (Exception e)
                            {
                                string str = String.Format("Type id is: {0}\nObject count is: {1}", tid, rawType.Length);
                                ExceptionLogger.Log(e, str);
                                wrongGids.Add(gid);
                                continue;
                            }
                            // Joint objects are kept out of netObjects, so they get no joints of
                            // their own later; vertical traces are listed both in netObjects and
                            // in vertTraces.
                            if (!(acadObj is IJointObject))
                            {
                                netObjects.Add(acadObj);
                                if (acadObj is ITraceVertical)
                                    vertTraces.Add(acadObj as ITraceVertical);
                            }
                        }
                    }
                }
            }
            _curNet.SynchronizeObjects(gids, false);

        }

        protected void LoadObjectsJoints(bool explodeTrace)
        {
            // The progress maximum switches from the type count to the object count. Joint ids
            // from all objects are merged in a set, so a joint shared by several objects is
            // synchronized once.
            SetStatusBarMax(netObjects.Count);
            HashSet<GlobalId> jointGids = new HashSet<GlobalId>();
            foreach (AcadNode acadObj in netObjects)
            {
                StepStatusBar();
                jointGids.UnionWith(LoadJoints(acadObj, explodeTrace));
            }
            _curNet.SynchronizeObjects(jointGids, true);
        }

        private bool _isLoadMainJoints = false;

        /// <summary>
        /// When true, LoadJoints asks the graph iterator only for connection nodes rather than all
        /// nodes of an object; nothing in this class resets it.
        /// </summary>
        public bool LoadOnlyMainJoints
        {
            get { return _isLoadMainJoints; }
            set { _isLoadMainJoints = value; }
        }

        private IEnumerable<GlobalId> LoadJoints(AcadNode acadObj, bool explodeTrace)
        {
            List<GlobalId> loadedJoints = new List<GlobalId>();

            GlobalId[] attachedJoints;

            if (LoadOnlyMainJoints)
            {
                attachedJoints = GraphIter.getConnectionNodes(acadObj.AcId);
            }
            else
            {
                attachedJoints = GraphIter.getNodes(acadObj.AcId);
            }

            // Only ids that open as AcadJoint are attached and returned; other node kinds are
            // ignored.
            foreach (var item in attachedJoints)
            {                
                var node = _curNet.OpenObject(item) as AcadJoint;
                if (node != null)
                {
                    acadObj.Nodes.Add(node);
                    loadedJoints.Add(item);
                }
            }

            // With explodeTrace set, a trace is rebuilt as one segment per connector entry, and
            // its directly attached joints are detached at the end. The trace then reaches its
            // joints only through the segments, while the returned ids still include them for
            // synchronization.
            if (acadObj is IAcadTrace && explodeTrace)
            {
                IAcadTrace tr = acadObj as IAcadTrace;

                tr.ClearTraces();

                var connections = GraphIter.getConenctorStructure(acadObj.AcId, false);
                foreach (var conIds in connections)
                {
                    var segment = tr.AddTrace();
                    if (segment != null)
                    {                      
                        var prevJoint = _curNet.OpenObject(conIds.prevNodeId) as IJointObject;
                        var nextJoint = _curNet.OpenObject(conIds.nextNodeId) as IJointObject;
                        // A segment is linked to its end joints only when both ends open as
                        // joints; otherwise it keeps no nodes but still gets its trace and length.
                        if (prevJoint != null && nextJoint != null)
                        {
                            segment.Nodes.Add(prevJoint as Node);
                            segment.Nodes.Add(nextJoint as Node);
                        }


                        segment.RealTrace = acadObj;
                        // Connector length is in drawing units and is scaled by the trace's unit
                        // size, e.g. 2500 units with AcadUnitSize 0.001 give 2.5.
                        segment.SegmentLength = conIds.length * tr.AcadUnitSize;
                        // Vertices and end directions are filled only when the net asks for
                        // geometry, using the vertices between the segment's two connection point
                        // indices.
                        if (_curNet.FillGeomDataOnLoad)
                        {
                            segment.TraceGeoms = new AcadTraceGeoms();
                            var vertecies = tr.GetVertices(conIds.prevCpInd, conIds.nextCpInd);
                            var vertList = new List<Point3d>(vertecies);
                            segment.TraceGeoms.TraceVertecies = vertList;
                            segment.TraceGeoms.IsSplineAproximation = tr.IsCurved;
                            segment.TraceGeoms.StartVector = tr.GetDirection(conIds.prevCpInd);
                            segment.TraceGeoms.EndVector = tr.GetDirection(conIds.nextCpInd);
                        }
                    }
                }

                acadObj.Nodes.RemoveAll();
            }

            return loadedJoints;
        }


        protected virtual void ProcessVerticalTrace(ITraceVertical verticalTrace)
        {
            throw new Exception("ProcessVerticalTrace not overrided");
        }

        /// <summary>
        /// Optional hooks run after all vertical traces; the 2D one runs before modified objects
        /// are saved, the 3D one is the only vertical-trace step for 3D nets.
        /// </summary>
        protected virtual void ProcessFarLinks2D(List<ITraceVertical> vertTraces) { }
        protected virtual void ProcessFarLinks3D(List<ITraceVertical> vertTraces) { }

        /// <summary>
        /// Первый проход по вертикальным трассам. Проработка висящих концов
        /// </summary>
        protected List<AcadLevelPipe> GetVerticalTracePipes(AcadNode acadTrace, AcadJoint joint)
        {
            // A null joint is replaced by the trace's main joint, and with none the result is
            // empty. Only segment nodes whose real trace has exactly one canal become pipes, at
            // that canal's height; segments with no canal or several are skipped.
            List<AcadLevelPipe> pipes = new List<AcadLevelPipe>();

            if (joint == null)
                joint = NetService.GetMainObjectJoint(acadTrace) as AcadJoint;

            if (joint == null)
                return pipes;

            foreach (Node node in joint.Nodes)
            {
                ITraceSegment tmpTrace = node as ITraceSegment;

                if (tmpTrace != null)
                {
                    ITraceObject realTrace;

                    realTrace = tmpTrace.RealTrace as ITraceObject;

                    if (realTrace != null && realTrace.CanalList.Count == 1)
                    {
                        AcadLevelPipe pipe = new AcadLevelPipe();
                        pipe.Pipe = tmpTrace as Node;
                        pipe.Level = realTrace.CanalList[0].Height;
                        pipes.Add(pipe);
                    }
                }
            }

            // The joint's nodes are cleared after collecting, so the pipes are no longer linked
            // through this joint and a second call on it finds none.
            joint.Nodes.RemoveAll();
            return pipes;
        }

        protected IJointObject GetJoint(Node node)
        {
            // Net objects resolve to their main joint. Failing that, a vertical trace falls back
            // to its middle joint and, if it has none, gets a new one, while other AcadObjects
            // give null. A non-AcadObject node yields its only child node, if that child is a
            // joint.
            AcadObject acadNode = node as AcadObject;
            if (acadNode != null)
            {
                var objJoint = NetService.GetMainObjectJoint(acadNode);
                if (objJoint != null) 
                    return objJoint;

                var vertTrace = node as ITraceVertical;
                if (vertTrace == null)
                    return null;

                objJoint = vertTrace.GetJoint(AcadJointType.MIDLE);
                if (objJoint != null) 
                    return objJoint;

                IJointObject newJoint = vertTrace.AddJoint();
                return newJoint;
            }
            else if (node.Nodes.Count == 1)
                return node.Nodes[0] as IJointObject;
            return null;
        }

        private void SetLoadStatusBar()
        {
            if (Status != null)
            {
                Status.Message = "Загрузка сети";
                Status.Progress.Visible = true;
                Status.Progress.Min = 0;
                Status.Progress.Value = 0;
            }
        }

        /// <summary>
        /// The value is reset before the maximum changes, so each phase of the load starts its bar
        /// from zero.
        /// </summary>
        private void SetStatusBarMax(int max)
        {
            if (Status != null)
            {
                Status.Progress.Value = 0;
                Status.Progress.Max = max;
            }
        }

        private void StepStatusBar()
        {
            if (Status != null)
            {
                Status.Progress.Value += 1;
            }
        }

        private void SetSaveStatusBar(int count)
        {
            if (Status != null)
            {
                Status.Message = "Сохранение сети";
                Status.Progress.Visible = true;
                Status.Progress.Min = 0;
                Status.Progress.Max = count;
                Status.Progress.Value = 0;
            }
        }

        /// <summary>
        /// Also drops the Status reference, so later loads on the same helper show no progress.
        /// </summary>
        private void ResetStatusBar()
        {
            if (Status != null)
            {
                Status.Message = "";
                Status.Progress.Value = 0;
                Status = null;
            }
        }
    }
}
