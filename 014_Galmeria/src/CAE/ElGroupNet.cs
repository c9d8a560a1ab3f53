/*
 * Builds the cable network tree for one feeder group and its cable journal. Build runs the steps
 * in a fixed order: reset state, collect the group's equipment, route phase threads along shortest
 * paths over the group's trace bridges, split each segment's threads into cables, walk the trace
 * graph outward from the group into a tree of devices, junction boxes and cable segments, then
 * fill the journal table. Thread routing fills _supplyCabelCashe with the cable ids that reach
 * each consumer, and the later tree walk reads it to decide which consumers hang on a branch.
 * EditRecord lets the user pick a wire for a journal record from a list filtered by thread count
 * and mark. GroupConnState compares the built tree with the group's slaves and segments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.Electrica;
using Galmeria.Et;
using Galmeria.Kit;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS;
using Galmeria.Studio.Utils;
using Galmeria.Utils;

namespace Galmeria.CAE {
    /// <summary>
    /// Uses the base class's RootItem, CabelRecords, CabelRecordType and RiseOnBuildCableTable to
    /// publish the built tree and the journal rows.
    /// </summary>
    public class ElGroupNet : EtConnGroupNet {
        /// <summary>
        /// Work queue of devices whose outgoing cables still have to be routed;
        /// AddNodeCabelSupplyers adds consumers found during a pass, and RouteCabelsFromDevices
        /// routes them in the next pass.
        /// </summary>
        private List<EtConnNetItem> _startDevices;
        /// <summary>
        /// Devices already routed, compared by AcId, so a consumer reached again through another
        /// branch is not routed twice.
        /// </summary>
        private List<EtConnNetItem> _processedDevices;
        /// <summary>
        /// Junction box items created wherever a routed cable branches into more than one segment.
        /// </summary>
        private List<ElGroupDevice> _splitCases;
        /// <summary>
        /// Id currently highlighted by SelectTrace; reset to an empty id before each device is
        /// routed.
        /// </summary>
        private GlobalId _prevCableId;
        /// <summary>
        /// Cable out being routed; RouteNextCabelSegments follows only segments carrying it, and
        /// AddNodeCabelSupplyers attaches only consumers whose cached cable ids contain it.
        /// </summary>
        private GlobalId _curCabelId;
        /// <summary>
        /// Runs of segments grouped by BuildTraceCashe.
        /// </summary>
        private List<TraceCasheRecord> _traceCashe = new List<TraceCasheRecord>();

        /// <summary>
        /// Set by EditRecord(Object) and read by IsWireSuitable: the thread count each cable needs
        /// when the threads are split over several cables, or -1 when there are fewer threads than
        /// cables.
        /// </summary>
        private int _threadCountSingleMode;
        /// <summary>
        /// Total thread count of the journal record being edited.
        /// </summary>
        private int _threadCountDuplicateMode;

        /// <summary>
        /// Filled by BuildEquipList: the group's port slaves, the boxes feeding them, then the
        /// group's cable out.
        /// </summary>
        private List<AcadObject> _equipment = new List<AcadObject>();
        private List<ElGroupDevice> _grDevices = new List<ElGroupDevice>();
        private List<ElGroupCable> _grCables = new List<ElGroupCable>();
        private List<AcadNode> _errorObjects = new List<AcadNode>();
        private List<ScsTrace> _errorSegments = new List<ScsTrace>();

        private AcadNet _currentNet;
        private CaeFider _group;
        private ElGroupCableTable _cableTable = new ElGroupCableTable();
        private ScsCableOut _groupOut;
        private DijkstraAlgorithm _groupDijkstraAlgorithm;
        /// <summary>
        /// Keyed by the AcId of a consumer's main node owner; lists the cable ids whose threads
        /// RouteThreads carried to that consumer.
        /// </summary>
        private SortedList<GlobalId, ElSupplyCableCashe> _supplyCabelCashe = new SortedList<GlobalId, ElSupplyCableCashe>();
        /// <summary>
        /// Segment and container pairs returned by AppendThreads during thread routing; RouteCabels
        /// later splits each one into cables.
        /// </summary>
        List<SegmentGroupContainerPair> _segPairs = new List<SegmentGroupContainerPair>();

        public List<ElGroupDevice> SplitCases { get { return _splitCases; } }
        /// <summary>
        /// Creates the root tree item for the group and marks the group's main owner as already
        /// processed, so the walk never attaches the group itself as a consumer; then routes all
        /// cables breadth first.
        /// </summary>
        internal EtConnNetItem BindNet() {
            _startDevices = new List<EtConnNetItem>();
            _processedDevices = new List<EtConnNetItem>();

            _splitCases = new List<ElGroupDevice>();
            
            ElGroupDevice rootPart = new ElGroupDevice(this);
            rootPart.BuildControlNet(_group);
            rootPart.ItemColor = CwColors.Brown;
            rootPart.Text = _group.TitleName;
            rootPart.ItemImage = _group.Image;
            rootPart.ItemObject = _group;
            rootPart.PropertyObject = _group;
            // This bare item is used only for its ItemObject, which IsProcessedDevice compares by
            // AcId.
            EtConnNetItem etProcessedNode = new EtConnNetItem();
            etProcessedNode.ItemObject = _group.MainAcadNodeOwner;
            etProcessedNode.PropertyObject = _group.MainAcadNodeOwner;

            _processedDevices.Add(etProcessedNode);
            _startDevices.Add(rootPart);

            RouteCabelsFromDevices();
            return rootPart;
        }

        /// <summary>
        /// Each pass swaps the queue for a fresh list, so devices found during a pass are handled
        /// in the next one; the loop ends after a pass that finds no new consumers. Example: pass 1
        /// routes the group, finding consumers A and B; pass 2 routes A and B, and if A supplies
        /// cables of its own, its consumers are handled in pass 3.
        /// </summary>
        public void RouteCabelsFromDevices() {
            do {
                List<EtConnNetItem> startList = _startDevices;
                _startDevices = new List<EtConnNetItem>();
                foreach(EtConnNetItem device in startList) {
                    if (!IsProcessedDevice(device)) {
                        _prevCableId = new GlobalId();
                        RouteCabelsFromDevice(device);
                        // Added right after routing, so a device that appears twice in the same
                        // pass is routed only once.
                        _processedDevices.Add(device);
                    }
                }
            } while(_startDevices.Count != 0);
        }

        /// <summary>
        /// A device with several cable outs gets one walk per cable out, each filtered by that
        /// cable's id.
        /// </summary>
        public void RouteCabelsFromDevice(EtConnNetItem device) {
            List<ScsCableOut> outs = GetOutDeviceCabels(device);
            foreach (ScsCableOut cabOut in outs) {
                RouteCabelFromDevice(device, cabOut);
            }
        }

        /// <summary>
        /// Returns an empty list when the item's object supplies no cables, such as a plain
        /// consumer, so the tree ends at that device.
        /// </summary>
        private List<ScsCableOut> GetOutDeviceCabels(EtConnNetItem device) {
            List<ScsCableOut> outs = new List<ScsCableOut>();
            ICableSupplyObject cblSup = device.ItemObject as ICableSupplyObject;
            if (cblSup == null) return outs;
            return cblSup.CabelOuts;
        }

        /// <summary>
        /// _curCabelId has to be set before the walk, because the walk filters segments by it; the
        /// walk starts at every joint of the device's main node owner, each with its own empty
        /// visited list.
        /// </summary>
        private void RouteCabelFromDevice(EtConnNetItem device, ScsCableOut cabel) {
            _curCabelId = cabel.AcId;
            EtConnNetItem nextDevice = BuildOutDevice(device, cabel);
            AcadObject acDev = device.ItemObject as AcadObject;
                if (acDev == null) return;
            IAcadObject deviceOwner = acDev.MainAcadNodeOwner;
            if (deviceOwner == null) return;
            foreach (Node node in deviceOwner.Nodes) {
                IJointObject joint = node as IJointObject;
                if (joint != null) {
                    RouteNextCabelSegments(joint, nextDevice, new List<ITraceSegment>(), null, 0);
                }
            }
        }

        /// <summary>
        /// When the cable out belongs to a feeder other than the device itself, a child item for
        /// that feeder is added and the cable's segments hang under it; otherwise they hang
        /// directly under the device.
        /// </summary>
        private EtConnNetItem BuildOutDevice(EtConnNetItem device, ScsCableOut cabel) {
            CaeFider dev = cabel.ParentObject as CaeFider;
            if (dev == null) return device;
            if (dev == device.ItemObject) return device;
            ElGroupDevice newDev = new ElGroupDevice(this);
            newDev.BuildControlNet(dev);
            newDev.ItemColor = CwColors.Brown;
            newDev.Text = dev.TitleName;
            newDev.ItemImage = dev.Image;
            newDev.ItemObject = dev;
            newDev.PropertyObject = dev;
            device.Children.Add(newDev);
            return newDev;
        }

        /// <summary>
        /// Depth-first walk from one joint. It sorts the joint's neighbours into unvisited segments
        /// carrying the current cable, which become cable items; vertical points, used to place a
        /// box; and consumers known to the supply cache. prevLength adds up segment lengths along
        /// an unbranched chain ending at prevItem.
        /// </summary>
        private void RouteNextCabelSegments(IJointObject joint, EtConnNetItem prevItem, List<ITraceSegment> prevTraces, ITraceSegment prevTrace, double prevLength) {
            Node tJoint = joint as Node;
            if (tJoint == null) return;
            List<ElGroupCable> cables = new List<ElGroupCable>();
            List<ElCasePoint> vertPoints = new List<ElCasePoint>();
            List<ICableSupplyObject> cableSuppliers = new List<ICableSupplyObject>();
            foreach (Node node in tJoint.Nodes) {
                ScsTraceSegment trace = node as ScsTraceSegment;
                if (trace != null) {
                    // prevTraces is one list shared by the whole recursion from a start joint, so
                    // a segment visited in any branch is skipped everywhere and a loop in the
                    // trace graph cannot recurse forever.
                    if (prevTraces.Contains(trace)) continue;
                    if (trace.RealTrace is ElCasePoint) {
                        vertPoints.Add(trace.RealTrace as ElCasePoint);
                    }
                    // A null result means this segment does not carry the current cable of this
                    // group, so it is not followed.
                    ElCabelRecord records = trace.IsWayByCabel(_group.AcId, _curCabelId);
                    if (records != null) {
                        ElGroupCable newItem = new ElGroupCable(this);
                        newItem.ItemColor = CwColors.Blue;
                        newItem.ItemObject = trace;
                        newItem.PropertyObject = newItem;
                        newItem.Cabel = records;
                        cables.Add(newItem);
                        // Control cables get the control image; power, any other type and a
                        // missing segment cable get the power image.
                        if (newItem.SegmentCable == null) newItem.ItemImage = Galmeria.ObjectLib.WireCommon.Images.PowerWire;
                        else switch (newItem.SegmentCable.CableType) {
                                case CableTypeEnum.POWER:
                                    newItem.ItemImage = Galmeria.ObjectLib.WireCommon.Images.PowerWire;
                                    break;
                                case CableTypeEnum.CONTROL:
                                    newItem.ItemImage = Galmeria.ObjectLib.WireCommon.Images.ControlWire;
                                    break;
                                default:
                                    newItem.ItemImage = Galmeria.ObjectLib.WireCommon.Images.PowerWire;
                                    break;
                            }
                        continue;
                    }
                }
                ICableSupplyObject cblSup = node as ICableSupplyObject;
                // Consumers count only after at least one segment has been walked (prevTrace set),
                // and only if thread routing put them into the supply cache.
                if (cblSup != null && prevTrace != null) {
                    AcadObject cblSupObj = cblSup as AcadObject;
                    if (cblSupObj != null) {
                        int idx = _supplyCabelCashe.IndexOfKey(cblSupObj.AcId);
                        if (idx != -1) {
                            cableSuppliers.Add(cblSup);
                        }
                    }
                }
            }
            // The chain ends or branches here, so its total length goes to its last cable to work
            // out rounding and the sum restarts. Example: segments of 10, 5 and 7 in a row that
            // end at a consumer give the third cable CalculateRoundDelta(22).
            if (cables.Count != 1) {
                ElGroupCable pCbl = prevItem as ElGroupCable;
                if (pCbl != null) pCbl.CalculateRoundDelta(prevLength);
                prevLength = 0;
            }
            // No segment leads on from here, so the branch ends and the consumers found on this
            // joint are attached to the last item.
            if (cables.Count == 0) {
                AddNodeCabelSupplyers(cableSuppliers, prevItem);
                return; //конец ветви сети
            }
            // Consumers on the same joint as outgoing cables are only logged as a topology error;
            // the walk goes on along the cables and these consumers are not attached.
            if (cableSuppliers.Count > 0) {
                try {
                    string err = string.Format("Ошибка топологии сети:\nПотребители и отходящие кабели на одном узле сети\n {0} {1}", _group.MainOwner.TitleName, _group.TitleName);
                    throw new Exception(err);
                } catch (Exception ex) {
                    ExceptionLogger.Log(ex);
                }
            }
            // Two or more outgoing cables: a box item is placed between the previous item and the
            // cables, and its height and database case come from the segments around the joint.
            if (cables.Count > 1) {
                ElGroupDevice breakpoint = new ElGroupCaseDevice(this);
                breakpoint.Text = "Коробка";
                breakpoint.ItemColor = CwColors.Chocolate;
                breakpoint.ItemImage = Galmeria.ObjectLib.WireCommon.Images.EtmCase;

                breakpoint.IsNetResistance = false;
                breakpoint.Parent = prevItem;
                breakpoint.Parent = prevItem;
                prevItem.Children.Add(breakpoint);

                double height;
                ITraceVertical caseObj = GetCaseObject(prevTrace, cables, out height);
                // When no segment at the joint runs on a vertical trace, the first vertical point
                // found among the neighbours is used instead.
                if (caseObj == null && vertPoints.Count > 0) caseObj = vertPoints[0];
                breakpoint.DeviceHeight = height;
                if (caseObj != null) {
                    ElDbCase dbCase = GetDbCase(caseObj, height);
                    breakpoint.ItemObject = caseObj as AcadObject;
                    breakpoint.PropertyObject = dbCase;
                    if (dbCase != null) {
                        // The case's cable list is rebuilt: the incoming cable first, then the
                        // outgoing ones. The first entry is null when prevItem is not a cable, for
                        // example when the branch starts right at the device.
                        dbCase.OutCabels.Clear();
                        dbCase.OutCabels.Add(prevItem as ElGroupCable);
                        dbCase.OutCabels.AddRange(cables);
                    }
                }
                _splitCases.Add(breakpoint);
                prevItem = breakpoint;
            }
            // Each outgoing cable registers itself on its segment, is hung under prevItem (the box
            // or the previous cable) and is followed to the segment's far joint, carrying the
            // running length.
            foreach (ElGroupCable cabel in cables) {
                // A sibling cable's recursion may already have reached this segment through a loop
                // in the trace graph.
                if (prevTraces.Contains(cabel.TraceSegment)) continue;
                (cabel.TraceSegment as ScsTraceSegment).AppendCable(cabel, _group.AcId);
                cabel.Parent = prevItem;
                prevItem.Children.Add(cabel);
                // Segments without exactly two nodes have no far joint and end the branch.
                IJointObject nextJoint = GetNextJoint(cabel.TraceSegment as Node, joint);
                if (nextJoint != null) {
                    prevTraces.Add(cabel.TraceSegment);
                    RouteNextCabelSegments(nextJoint, cabel, prevTraces, cabel.TraceSegment, prevLength + cabel.CableLengthWithoutRound);
                }
            }
        }

        /// <summary>
        /// Clears any earlier highlight, highlights the given object in green and then waits at an
        /// AutoCAD prompt until the user answers; an empty id only clears.
        /// </summary>
        private void SelectTrace(GlobalId id) {
            if (!_prevCableId.IsNull)
                ToolwareModule.AcadServices.HighlightService.unhightlightAll();
            _prevCableId = id;
            if (!_prevCableId.IsNull) {
                ToolwareModule.AcadServices.HighlightService.hightlightObjects(new GlobalId[] { _prevCableId }, CwColors.Green);
                ToolwareModule.ArxService.acadGetDouble("\nPress Enter");
            }
        }

        /// <summary>
        /// Looks for the case record under the vertical object that belongs to this group at
        /// exactly the given mounting height; heights are compared with ==, so the value must match
        /// the one computed by GetCaseObject.
        /// </summary>
        private ElDbCase GetDbCase(ITraceVertical vertObj, double hLevel) {
            AcadObject vObj = vertObj as AcadObject;
            if (vObj == null) return null;
            List<ElDbCase> cases = vObj.GetChildren<ElDbCase>(typeof(ElDbCase));
            foreach (ElDbCase dbCase in cases) {
                if (dbCase.MountingHeight == hLevel && dbCase.Group == _group) return dbCase;
            }
            return null;
        }

        /// <summary>
        /// Looks at the incoming segment and all outgoing ones: the last segment on a vertical
        /// trace gives the case object, and the last on a horizontal trace gives the height from
        /// its canal. double.MinValue marks "no height found", which falls back to the vertical
        /// object's mounting height or 0. With no incoming segment it returns null and the height
        /// stays double.MinValue.
        /// </summary>
        private ITraceVertical GetCaseObject(ITraceSegment prevTrace, List<ElGroupCable> nextCables, out double height) {
            height = double.MinValue;
            if (prevTrace == null) return null;
            List<ITraceSegment> traces = new List<ITraceSegment>();
            traces.Add(prevTrace);
            foreach(ElGroupCable nextTrace in nextCables) {
                if(nextTrace.TraceSegment != null) traces.Add(nextTrace.TraceSegment);
            }
            ITraceVertical resObj = null;
            foreach (ITraceSegment trace in traces) {
                if (trace.RealTrace is ITraceVertical) {
                    resObj = trace.RealTrace as ITraceVertical;
                }else if (trace.RealTrace is ScsTrace) {
                    height = (trace.RealTrace as ScsTrace).TraceCanal.Height;
                }
            }
            if (height == double.MinValue) {
                if(resObj is ScsVerticalCableObject) {
                    height = (resObj as ScsVerticalCableObject).MountingHeight;
                }else {
                    height = 0;
                }
            }
            return resObj;
        }

        /// <summary>
        /// For each consumer at a branch end that thread routing linked to the current cable, adds
        /// a green device item for the part of the consumer that takes this group's cable, then
        /// queues it so its own cable outs are routed in the next pass.
        /// </summary>
        private void AddNodeCabelSupplyers(List<ICableSupplyObject> suppObjList, EtConnNetItem prevItem) {
            foreach (ICableSupplyObject suppObj in suppObjList) {
                AcadObject suppAcadObj = suppObj as AcadObject;
                // Lookup by indexer, which relies on the consumer having been found in the supply
                // cache when it was collected.
                List<GlobalId> supCabels = _supplyCabelCashe[(suppObj as AcadObject).AcId].CableIds;
                if (supCabels.Contains(_curCabelId)) {
                    AcadObject part = suppObj.GetCabelInDevice(_group.AcId);
                    ElGroupDevice dev = new ElGroupDevice(this);
                    dev.BuildControlNet(part);
                    if (suppAcadObj == part) dev.Text = part.TitleName;
                    else dev.Text = "(" + suppAcadObj.TitleName + ") " + part.TitleName;
                    dev.ItemColor = CwColors.Green;
                    dev.ItemImage = part.Image;
                    dev.ItemObject = part;
                    // A part of a complex consumer is shown by name and image of the complex
                    // object, which also becomes the property object.
                    if (part is IComplexPartConsumer) {
                        AcadObject cmplx = (part as IComplexPartConsumer).GetComplexObject() as AcadObject;
                        if (cmplx != null) {
                            dev.PropertyObject = (part as IComplexPartConsumer).GetComplexObject();
                            dev.Text = cmplx.TitleName;
                            dev.ItemImage = cmplx.Image;
                        }
                    }else dev.PropertyObject = part;
                    dev.IsNetResistance = false;
                    dev.Parent = prevItem;
                    prevItem.Children.Add(dev);
                    _startDevices.Add(dev);
                }
            }
        }

        /// <summary>
        /// Returns the far end of a two-ended segment relative to thisJoint, or null when the
        /// segment has a different number of nodes or thisJoint is not one of its ends.
        /// </summary>
        private IJointObject GetNextJoint(Node trace, IJointObject thisJoint) {
            if (trace.Nodes.Count != 2) return null;
            if (trace.Nodes[0] == thisJoint) return trace.Nodes[1] as IJointObject;
            if (trace.Nodes[1] == thisJoint) return trace.Nodes[0] as IJointObject;
            return null;
        }

        /// <summary>
        /// Tree items are new wrappers each time, so devices are compared by the AcId of their item
        /// objects rather than by reference.
        /// </summary>
        private bool IsProcessedDevice(EtConnNetItem device) {
            AcadObject devObj = device.ItemObject as AcadObject;
            foreach (EtConnNetItem i in _processedDevices) {
                AcadObject iObj = i.ItemObject as AcadObject;
                if (iObj.AcId == devObj.AcId) return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the built tree from RootItem and groups the cable segments into records of
        /// consecutive segments; segments flagged IsNamedProcessed are not added again.
        /// </summary>
        public void BuildTraceCashe() {
            _traceCashe.Clear();
            TraceCasheRecord traceRec = new TraceCasheRecord(new List<ScsSegmentCable>());
            BuildNextTraceName(RootItem, traceRec);
        }

        /// <summary>
        /// At an item with several children, the current record is closed (after adding this item's
        /// segment if it is a new cable) and the children continue with a new empty record. A cable
        /// whose segment is already processed closes the record and its subtree starts fresh. A new
        /// segment joins the current record when a record built from it Equals the current one, and
        /// otherwise closes it and starts a new one. A leaf closes the record; any other item
        /// passes it on unchanged.
        /// </summary>
        private void BuildNextTraceName(EtConnNetItem thisItem, TraceCasheRecord rootRecord) {
            if (thisItem.Children.Count > 1) {
                if (thisItem is ElGroupCable) {
                    ScsTraceSegment seg = (thisItem as ElGroupCable).ItemObject as ScsTraceSegment;
                    if (seg != null && !seg.IsNamedProcessed) {
                        seg.IsNamedProcessed = true;
                        rootRecord.Segments.Add(seg);
                    }
                }
                AddToCashe(rootRecord);
                GoNextTraceSegments(thisItem, new TraceCasheRecord(new List<ScsSegmentCable>()));
                return;
            }
            if (thisItem is ElGroupCable) {
                ScsTraceSegment seg = (thisItem as ElGroupCable).ItemObject as ScsTraceSegment;
                if (seg == null) return;
                if (seg.IsNamedProcessed) {
                    AddToCashe(rootRecord);
                    GoNextTraceSegments(thisItem, new TraceCasheRecord(new List<ScsSegmentCable>()));
                    return;
                }
                seg.IsNamedProcessed = true;
                TraceCasheRecord checkRec = new TraceCasheRecord(seg);
                if (checkRec.Equals(rootRecord)) {
                    rootRecord.Segments.Add(seg);
                    GoNextTraceSegments(thisItem, rootRecord);
                    return;
                }
                AddToCashe(rootRecord);
                checkRec.Segments.Add(seg);
                GoNextTraceSegments(thisItem, checkRec);
                return;
            }
            if (thisItem.Children.Count == 0) {
                AddToCashe(rootRecord);
                return;
            }
            GoNextTraceSegments(thisItem, rootRecord);
        }

        private void GoNextTraceSegments(EtConnNetItem thisItem, TraceCasheRecord prevItem) {
            foreach (EtConnNetItem nextItem in thisItem.Children)
                BuildNextTraceName(nextItem, prevItem);
        }

        /// <summary>
        /// Records with no segments are dropped.
        /// </summary>
        private void AddToCashe(TraceCasheRecord rootRecord) {
            if (rootRecord.Segments.Count > 0)
                _traceCashe.Add(rootRecord);
        }
        public List<TraceCasheRecord> TraceCashe { get { return _traceCashe; } }
        public List<AcadObject> Equipment { get { return _equipment; } }

        /// <summary>
        /// The order is required: thread routing needs the equipment list and _groupOut,
        /// RouteCabels needs the pairs from thread routing, the tree walk needs the supply cache,
        /// and the cable table is built from RootItem.
        /// </summary>
        public EtConnNetItem Build(AcadNet net, CaeFider fider) {
            GnClear(net, fider);
            BuildEquipList();
            RouteThreads();
            RouteCabels();
            RootItem = BindNet();
            BuildCableTable();
            return RootItem;
        }

        /// <summary>
        /// Resets the per-build caches and binds the net and group used by all later steps.
        /// </summary>
        internal void GnClear(AcadNet net, CaeFider fider) {
            _supplyCabelCashe.Clear();
            _grCables.Clear();
            _grDevices.Clear();
            _segPairs.Clear();
            _currentNet = net;
            _group = fider;
            Equipment.Clear();
        }

        /// <summary>
        /// Runs after RouteThreads has added all threads, so each segment splits its complete
        /// thread set into cables.
        /// </summary>
        internal void RouteCabels() {
            foreach(SegmentGroupContainerPair pair in _segPairs) {
                pair.Segment.SeparateThreadsToCabels(pair.Container);
            }
        }
        //================================================================построение списка оборудования======================================
        internal void BuildEquipList() {
            // The group's port slaves come first; the boxes feeding them are added after the loop,
            // so the loop does not change the list it walks.
            List<IPortSlave> list = ((IPort)_group).Slaves;
            foreach (IPortSlave slave in list) {
                AcadObject obj = slave as AcadObject;
                if (obj != null) Equipment.Add(obj);
            }
            //----Добавляем коробку
            List<AcadObject> boxes = new List<AcadObject>();
            // Boxes upstream of each piece of equipment are found through its cable slave chain
            // and added once each.
            foreach (AcadObject eq in Equipment) {
                List<IAcadObject> caseList = GetCaseMasters(eq);
                for (int i = 0; i < caseList.Count; i++) {
                    AcadObject caseObj = caseList[i] as AcadObject;
                    if (caseObj != null && !Equipment.Contains(caseObj) && !boxes.Contains(caseObj))
                        boxes.Add(caseObj);
                }
            }
            Equipment.AddRange(boxes);
            //--------------
            _groupOut = _group.GetChild<ScsCableOut>(typeof(ScsCableOut));
            if (_groupOut != null) Equipment.Add(_groupOut);
            else {
                throw new Exception("Can't find out cabel in group");
            }
        }
        // работает рекурсивно
        private List<IAcadObject> GetCaseMasters(IAcadObject obj) {
            List<IAcadObject> masters = new List<IAcadObject>();
            List<ScsCableSlave> cables;
            if (obj is IPortSlave) {
                AcadObject slave = (obj as IPortSlave).SlaveOwner as AcadObject;
                if (slave == null) return new List<IAcadObject>();
                cables = slave.GetChildren<ScsCableSlave>(typeof(ScsCableSlave));
            }else {
                cables = obj.GetChildren<ScsCableSlave>(typeof(ScsCableSlave));
            }
            if (cables.Count != 1) return masters;
            if (cables[0].Master != null) {
                masters.Add(cables[0].Master.MainAcadNodeOwner);
                masters.AddRange(GetCaseMasters(cables[0].Master.MainAcadNodeOwner));
            }
            return masters;
        }
        //-------------------------------------------------
        /// <summary>
        /// окошко свойств плашки записи кабельного журнала
        /// </summary>
        /// <param name="cable">плашка</param>
        /// <returns></returns>
        public ElWire EditRecord(ElGroupCable cable) {
            // Finds the journal summary for the item's cable id and the threaded cable matching
            // the item, and returns null when either is missing; the rebuild event is raised after
            // the edit even when no wire was chosen.
            ElCableSummary cabelSummary = _cableTable.GetCabelSummary(cable.Cabel.CabelId);
            if (cabelSummary == null) return null;
            ElThreadedCable cableTh = cabelSummary.GetThreadedCable(cable);
            if (cableTh == null) return null;
            ElWire retVal = EditRecord(cableTh);
            RiseOnBuildCableTable();
            return retVal;
        }
        //окошко выбора марки кабеля
        //=================кабельный журнал для одной плашки
        /// <summary>
        /// окошко выбота марки кабеля для одной плашки кабельного журнала 
        /// </summary>
        /// <param name="target">плашка кабельного журнала</param>
        /// <returns></returns>
        public override ElWire EditRecord(Object target) {
            // Works out the thread counts the filter accepts, lets the user pick a wire from the
            // database, stores its id on the cable out for this thread set and segment, then
            // retraces the group's wires and saves the modified objects.
            ElThreadedCable cable = target as ElThreadedCable;
            if (cable == null) return null;
            _threadCountDuplicateMode = cable.ThreadData.Threads.Count;
            if (cable.CabelNumber == 1) _threadCountSingleMode = _threadCountDuplicateMode;
            else {
                double tcsm = (double)_threadCountDuplicateMode / cable.CabelNumber;
                if (tcsm < 1) _threadCountSingleMode = -1;
                else _threadCountSingleMode = (int)Math.Ceiling(tcsm);
            }
            // Returns null without changes when the user picks no wire.
            ElWire cblWire = ToolwareModule.DatabaseProxy.SelectDbObject<ElWire>(IsWireSuitable) as ElWire;
            if (cblWire == null) return null;
            cable.ParentSummary.CabelOut.SetCabelId(cable.ThreadData, cable.SegId, cblWire.DbId);
            cable.ParentSummary.CabelOut.SaveMe();
            cable.CableRef = cable.ParentSummary.CabelOut.GetCabelRef(cable.ThreadData, cable.SegId);
            cable.CableRef.DbWire = cblWire;

            ScsWireCommonModule.CanalWireTracer.TraceWires(_group, true);
            _currentNet.SaveMeModifiedObjects();
            return cblWire;
        }
        /// <summary>
        /// Counts the wire's L and PEN conductors. When the group uses the mark filter and its mark
        /// id is not negative, only wires of that mark pass. Otherwise the count must equal the
        /// single or total thread count, or, when extra threads are allowed, be at least one of
        /// them; with a single count of -1 that last check accepts any wire.
        /// </summary>
        private bool IsWireSuitable(ElWire wire) {
            int itemThreadCount = wire.ConductorsNumberL + wire.ConductorsNumberPEN;
            if (_group.MarkFilter == ElMarkConstraintsEnum.USE_MARK_FILTER){
                int curMarkId = _group.UsingMark.DbId;
                if (curMarkId >= 0) {
                    if (wire.WireMark == null) return false;
                    if (curMarkId != wire.WireMark.DbId) return false;
                }
            }
            if (!_group.IsAllowExThreads) {
                if (itemThreadCount == _threadCountSingleMode) return true;
                if (itemThreadCount == _threadCountDuplicateMode) return true;
            }else {
                if (itemThreadCount >= _threadCountSingleMode) return true;
                if (itemThreadCount >= _threadCountDuplicateMode) return true;
            }
            return false;
        }
        //----------------Сеть группы-----------
        public CaeFider Group { get { return _group; } }
        public List<ElGroupDevice> GrDevices { get { return _grDevices; } }
        public List<ElGroupCable> GrCables { get { return _grCables; } }
        public List<AcadNode> ErrorObjects { get { return _errorObjects; } }
        public List<ScsTrace> ErrorSegments { get { return _errorSegments; } }
        /// <summary>
        /// Each read clears and refills ErrorObjects and ErrorSegments. The result is NO for a
        /// group with no cables and no slaves, FALSE_CONN when a slave's node is not among the
        /// built devices, EXTRA_CONN when a group segment lies on a trace that no phase-carrying
        /// cable uses, and OK otherwise; FALSE_CONN is checked first.
        /// </summary>
        public FiderConnState GroupConnState {
            get {
                ErrorObjects.Clear(); ErrorSegments.Clear();
                IFiderPort fider = _group;
                if (GrCables.Count == 0 && fider.Slaves.Count == 0)
                    return FiderConnState.NO;                                                                 //пустая сеть - состояние NO
                List<AcadNode> devices = new List<AcadNode>();
                foreach (ElGroupDevice dev in GrDevices) {
                    AcadObject obj = dev.ItemObject as AcadObject;
                    if (obj != null) {
                        AcadNode node = obj.MainAcadNodeOwner as AcadNode;
                        if(node != null)devices.Add(node);
                    }
                }
                foreach (IFiderSlave slave in fider.Slaves) {
                    AcadObject obj = slave as AcadObject;
                    if (obj != null) {
                        AcadNode node = obj.MainAcadNodeOwner as AcadNode;
                        if(node != null && !devices.Contains(node)) ErrorObjects.Add(node);
                    }
                }
                List<ScsTrace> oldSegments = new List<ScsTrace>();
                foreach (ElGroupCable cable in GrCables) {
                    // Cables without phases do not count as using their trace.
                    if (cable.Cabel.Phases.Count == 0) continue;
                    ScsTraceSegment ts = cable.ItemObject as ScsTraceSegment;
                    if (ts != null && ts.RealTrace is ScsTrace) oldSegments.Add(ts.RealTrace as ScsTrace);
                }
                foreach(Node node in _currentNet.Nodes) {
                    ElGroupSegment gSeg = node as ElGroupSegment;
                    if(gSeg != null && gSeg.Group == _group) {
                        ScsTrace trace = gSeg.MainAcadNodeOwner as ScsTrace;
                        if (trace != null && !oldSegments.Contains(trace)) {
                            ErrorSegments.Add(trace);
                        }
                    }
                }
                if (ErrorObjects.Count > 0) return FiderConnState.FALSE_CONN;   //есть потребители но нет бегунков 
                if (ErrorSegments.Count > 0) return FiderConnState.EXTRA_CONN; //есть бегунки но нет потребителей
                return FiderConnState.OK;                                       //все нормально
            }
        }
        /// <summary>
        /// Rebuilds the journal: clears the records, builds the summary table from the tree, then
        /// for each summary adds a chapter row and its cables. Summaries whose id does not open as
        /// a cable out are skipped.
        /// </summary>
        internal void BuildCableTable() {
            base.CabelRecords.Clear();
            CabelRecordType = typeof(ElThreadedCable);
            _cableTable.CabelSummaryList.Clear();
            _cableTable.BuildTable(RootItem, _group.AcId);
            foreach (ElCableSummary cs in _cableTable.CabelSummaryList) {
                ScsCableOut ufOut = _currentNet.OpenObject(cs.CableId) as ScsCableOut;
                if (ufOut != null) {
                    cs.LoadDbCables(ufOut);
                    ElThreadedCableChapter chapter = new ElThreadedCableChapter();
                    IAcadObject cOwner = ufOut.ParentObject;
                    IAcadObject cParent = cOwner.MainOwner;
                    // The chapter name is the owner's main owner and the owner's title, or the
                    // main owner and the port name when the owner is its own main owner.
                    if (cParent != null && cOwner != null && cParent != cOwner) {
                        chapter.CableName = cParent.TitleName + " : " + cOwner.TitleName;
                    } else {
                        chapter.CableName = cParent.TitleName + " : " + (ufOut as IPort).GetPortName();
                    }
                    base.CabelRecords.Add(chapter);
                    cs.SummaryOutName = chapter.CableName;
                    foreach (ElThreadedCable cbl in cs.CableList)
                        base.CabelRecords.Add(cbl);
                }
            }
            RiseOnBuildCableTable();
        }
        //----------------конец сети группы-----------
        public ElGroupCableTable CableTable { get { return _cableTable; } }

        /// <summary>
        /// Gathers the joints at both ends of every bridge of the group, plus the virtual joints of
        /// vertical traces attached to them, and builds the shortest path graph from them.
        /// </summary>
        private void InitGroupDijkstraAlgorithm() {
            _groupDijkstraAlgorithm = new DijkstraAlgorithm();
            Dictionary<int, IJointObject> joints = new Dictionary<int, IJointObject>();
            foreach (DijkstraTraceBridge bridge in _group.DijBridges) {
                FillVirtualTraces(joints, bridge.fJoint as IJointObject);
                FillVirtualTraces(joints, bridge.sJoint as IJointObject);
            }
            IJointObject[] jntVect = new IJointObject[joints.Values.Count];
            joints.Values.CopyTo(jntVect, 0);
            _groupDijkstraAlgorithm.Init(jntVect, _group);
        }

        /// <summary>
        /// Joints are keyed by GetHashCode, so a joint that is already present is neither added
        /// again nor expanded.
        /// </summary>
        private static void FillVirtualTraces(Dictionary<int, IJointObject> nodes, IJointObject joint) {
            if (joint == null) return;
            if (nodes.ContainsKey(joint.GetHashCode())) return;
            nodes.Add(joint.GetHashCode(), joint);
            Galmeria.Common.Nets.INode node = joint as Galmeria.Common.Nets.INode;
            if (node == null)return;
            foreach (Node bNode in node.Nodes) {
                AcadTraceVirtual vTrace = bNode as AcadTraceVirtual;
                if (vTrace != null) {
                    ITraceVertical vertTrace = vTrace.RealTrace as ITraceVertical;
                    if (vertTrace != null) {
                        foreach(AcadJointVirtual sObj in vertTrace.VirtualJoints) {
                            if(!nodes.ContainsKey(sObj.GetHashCode())) nodes.Add(sObj.GetHashCode(), sObj);
                        }
                    }
                }
            }
        }

        private void DeinitDijkstraAlgorithm() {
            _groupDijkstraAlgorithm = null;
        }

        /// <summary>
        /// The path graph exists only while threads are routed. The group's cable out routes
        /// directly; a port slave routes through its owner's cable outs, and a supply object
        /// through its own.
        /// </summary>
        internal void RouteThreads() {
            InitGroupDijkstraAlgorithm();
            foreach (AcadObject eq in _equipment) {
                if (eq is ScsCableOut) {
                    RouteThreads(eq as IPort);
                } else if (eq is IPortSlave) {
                    ICableSupplyObject suppObj = (eq as IPortSlave).SlaveOwner as ICableSupplyObject;
                    if (suppObj != null) RouteThreadsForCableSupplyObject(suppObj);
                }else if(eq is ICableSupplyObject) {
                    RouteThreadsForCableSupplyObject(eq as ICableSupplyObject);
                }
            }
            DeinitDijkstraAlgorithm();
        }

        /// <summary>
        /// Only cable outs with no feeder or with this group's feeder are routed, so cables of
        /// other groups that pass through shared equipment are left alone.
        /// </summary>
        private void RouteThreadsForCableSupplyObject(ICableSupplyObject suppObj) {
            foreach (ScsCableOut cabOut in suppObj.CabelOuts) {
                IFiderObject fObj = cabOut.ParentObject as IFiderObject;
                if (fObj == null || fObj.GetFider() == Group)
                    RouteThreads(cabOut);
            }
        }

        /// <summary>
        /// Routes only from a master port: one with slaves, or whose parent group or switch section
        /// has slaves. It stops when the graph has no bridges, then runs the search from each joint
        /// of the port's case that is in the graph.
        /// </summary>
        private void RouteThreads(IPort port) {
            AcadObject eqObj = port as AcadObject;
            if (eqObj == null) return;
            bool portIsMaster = false;
            CaeFider portGroup = eqObj.ParentObject as CaeFider;
            if (portGroup != null && ((IPort)portGroup).Slaves.Count != 0) portIsMaster = true;
            if (port.Slaves.Count != 0) portIsMaster = true;
            ElSwitchSection swSect = eqObj.ParentObject as ElSwitchSection;
            if (swSect != null && ((IPort)swSect).Slaves.Count > 0)portIsMaster = true;
            if (!portIsMaster) return;
            IAcadObject cCase = eqObj.MainAcadNodeOwner;
            if (cCase == null) return;
            if(_groupDijkstraAlgorithm.Bridges.Count == 0) return;
            foreach (Node node in cCase.Nodes) {
                IJointObject joint = node as IJointObject;
                if (joint != null)
                    if (_groupDijkstraAlgorithm.IsJoint(joint)) {
                        DijkstraResult dijResult = _groupDijkstraAlgorithm.DoDijkstra(joint);
                        RouteThreads(joint, dijResult, port);
                    }
            }
        }


        /// <summary>
        /// For each piece of equipment whose joints the search reached, selects the required phase
        /// threads that this port feeds, adds them to every segment along the shortest way, and
        /// records the cable in the equipment's supply cache entry.
        /// </summary>
        private void RouteThreads(IJointObject masterJoint, DijkstraResult dijResult, IPort port) {
            foreach (AcadObject eq in _equipment) {
                IAcadObject eqMainObj = null;
                if (eq is IPortSlave) eqMainObj = (eq as IPortSlave).SlaveOwner as AcadObject;
                else eqMainObj = eq.MainAcadNodeOwner;
                foreach (Node node in eq.MainAcadNodeOwner.Nodes) {
                    IJointObject joint = node as IJointObject;
                    if (joint != null) {
                        DijkstraShotestWay way = dijResult.GetWay(joint);
                        if(way != null) {
                            IWireThreadObject wireThObj = eqMainObj as IWireThreadObject;
                            if (wireThObj != null) {
                                List<ElPhaseThread> addThreads = new List<ElPhaseThread>();
                                GlobalId nextId = new GlobalId();
                                foreach (ElPhaseThread th in wireThObj.RequiredPhaseThreads) {
                                    // A thread without a cable is assigned the group's cable out;
                                    // this changes the thread itself.
                                    if (th.CabelId.IsNull) th.CabelId = _groupOut.AcId;
                                    // After the loop nextId holds the cable id of the last thread
                                    // in the list, and that is the id stored in the supply cache.
                                    nextId = th.CabelId;
                                    // A thread on this port's cable is taken if it comes from the
                                    // port's parent, or if its source section's master cable (the
                                    // group's cable out when unset) differs from the thread's
                                    // cable.
                                    if (th.CabelId == (port as AcadObject).AcId) {
                                        if (th.SourceId == (port as AcadObject).ParentObject.AcId) {
                                            addThreads.Add(th);
                                            continue;
                                        }
                                        ISectionPort gSec = _currentNet.OpenObject(th.SourceId) as ISectionPort; 
                                        if(gSec != null) {
                                            GlobalId gCblId = gSec.MasterCableId;
                                            if (gCblId.IsNull)gCblId = _groupOut.AcId;
                                            if (th.CabelId != gCblId) {
                                                addThreads.Add(th);
                                                continue;
                                            }
                                        }
                                    }
                                    // A thread coming from the port's parent section is also taken
                                    // when that section's master cable (the group's cable out when
                                    // unset) is the thread's cable.
                                    if (th.SourceId == (port as AcadObject).ParentObject.AcId) {
                                        ISectionPort masterSec = ((port as AcadObject).ParentObject as ISectionPort);
                                        if (masterSec != null) {
                                            GlobalId mastId = masterSec.MasterCableId;
                                            if (mastId.IsNull) mastId = _groupOut.AcId;
                                            if(mastId == th.CabelId ) addThreads.Add(th);
                                        }
                                    }
                                }
                                if (addThreads.Count != 0) {
                                    foreach (DijkstraTraceBridge bridge in way.bridges) {
                                        ScsTraceSegment cable = bridge.segment as ScsTraceSegment;
                                        if (cable != null) {
                                            // A non-null pair means the segment has a container
                                            // that RouteCabels must later split into cables.
                                            SegmentGroupContainerPair segPair = cable.AppendThreads(addThreads, _group.AcId);
                                            if (segPair != null) _segPairs.Add(segPair);
                                        }
                                    }
                                    ElSupplyCableCashe sppCache = GetSupplyCabelsCashe(eq.MainAcadNodeOwner.AcId);
                                    sppCache.AppendCable(nextId);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the cache entry for the id, creating and storing an empty one the first time.
        /// </summary>
        private ElSupplyCableCashe GetSupplyCabelsCashe(GlobalId id) {
            int idx = _supplyCabelCashe.IndexOfKey(id);
            if (idx == -1) {
                ElSupplyCableCashe retVal = new ElSupplyCableCashe();
                retVal.AcId = id;
                _supplyCabelCashe.Add(id, retVal);
                return retVal;
            } 
            return _supplyCabelCashe[id];
        }
    }

}
