/*
 * Builds and costs the cable routes of bus outputs. Build turns one master slot socket into a tree
 * of point items and path segments: its slave devices are chained in train-number order, branches
 * are opened at short-circuit protection devices, a ring is optionally closed, box cords and
 * numbers are applied, and each canal crossed gets a group-segment marker for the socket. Each
 * path segment comes from estimation, a bounded depth-first search over joints and trace segments,
 * or Dijkstra, chosen by the shared static TraceRoutingMethod. DoWireCalc later reads every master
 * slot's stored bus net, counts each slot and wire per trace segment, and appends those cables to
 * the real traces. Segment numbers flow through the routing calls as one ref counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.CAE;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Studio;
using Galmeria.Common.Nets;
using Galmeria.SCS;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.OPS.Box;
using System.Runtime.CompilerServices;
using Galmeria.Utils;

namespace Galmeria.OPS.BusBuilder
{
    /// <summary>
    /// Instances keep diagnostic counters of how path segments were found. The routing method is
    /// static, so every builder shares it.
    /// </summary>
    public class OpsBusBuilder
    {
        /// <summary>
        /// LazyCounter3, LazyCounter5, LazyCounter7 and LazyCounter9 count segments that
        /// GetLazyPath found at search depth 3, 5, 7 and 9.
        /// </summary>
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        public int LazyCounter3;
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        public int LazyCounter5;
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        public int LazyCounter7;
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        public int LazyCounter9;
        /// <summary>
        /// Counts lookups that fell through the depth-limited search to a net that has a Dijkstra
        /// algorithm.
        /// </summary>
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        public int DijkstraCounter;
        /// <summary>
        /// Counts lookups where both the filtered and the unfiltered Dijkstra runs found no way.
        /// </summary>
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        public int NotFoundCounter;
        /// <summary>
        /// Backing field of TraceRoutingMethod; being static, one setting applies to all builders
        /// at once.
        /// </summary>
        [Platform.ModuleBase.NotCheckedFieldOrPropCwComponent]
        private static TraceRoutingMethodEnum _traceRoutingMethos;

        /// <summary>
        /// Recomputes cable data for a whole net. Every master slot of every master device is
        /// walked first, and traces are updated only once all records exist. Canals are then
        /// refilled and modified objects saved, all inside one performance measurement.
        /// </summary>
        public void DoWireCalc(AcadNet net)
        {
            net.StartPerfomanceMeasure();

            // Only nodes that implement IBusDevice and report IsMasterDevice are routed from;
            // slave devices are reached through their masters' bus nets.
            List<IBusDevice> masterDevices = new List<IBusDevice>();

            foreach (var node in net.Nodes)
            {
                IBusDevice busDevice = node as IBusDevice;

                if (busDevice != null && busDevice.IsMasterDevice)
                {
                    masterDevices.Add(busDevice);
                }
            }

            // One dictionary is shared by all slots, so a trace segment used by several slots
            // collects one record per slot and wire.
            Dictionary<ITraceSegment, List<SlotRecord>> traceDic = new Dictionary<ITraceSegment, List<SlotRecord>>();

            // Keyed by wire DbId and kept sorted; lengths from every slot using the same wire add
            // up in one entry.
            SortedDictionary<int, double> wireLengths = new SortedDictionary<int, double>();

            foreach (IBusDevice curDevice in masterDevices)
            {
                foreach (OpsSlotSocket curSlot in curDevice.GetMasterSlotSockets())
                {
                    CollectWireData(curSlot, traceDic, wireLengths);
                }                
            }
            // Runs after every slot is collected, so each real trace receives its complete set of
            // cables in one pass.
            CalculateSums(traceDic);
            // Canals are filled after the cables have been appended to the traces.
            ScsWireCommonModule.CanalFilerService.FillCanals(net);

            // Persists the slots and traces marked with Modify during collection.
            net.SaveMeModifiedObjects();
            net.EndPerfomanceMeasure("DoWireCalc");
        }

        /// <summary>
        /// Sums one slot's route from its stored BusNet. Root children are walked first, then the
        /// optional BackPath, into the same running length. Example: main route segments of 10 and
        /// 5 plus a back path of 4 give CableLength 19.
        /// </summary>
        private void CollectWireData(OpsSlotSocket slot, IDictionary<ITraceSegment, List<SlotRecord>> traceDic, IDictionary<int,double> wireLengths)
        {
            OpsBusNet busNet = slot.BusNet;

            double cableLength = 0;
           
            foreach(ItemComposite child in busNet.RootItem.Children)
            {
                CollectWires(child, traceDic, wireLengths, slot,ref cableLength);
            }
            
            if (busNet.BackPath != null)
            {
                CollectWires(busNet.BackPath, traceDic, wireLengths, slot,ref cableLength);
            }
            slot.CableLength = cableLength;

            // Marks the slot changed so SaveMeModifiedObjects in DoWireCalc stores the new
            // CableLength.
            slot.Modify();
        }

        /// <summary>
        /// Walks the item tree post-order: children first, then the item itself. Only a
        /// BusSegmentItem with TakeIntoAccount set and a wire with a positive DbId adds records and
        /// length. Point items only pass the recursion on.
        /// </summary>
        private void CollectWires(Studio.Tree.ItemComposite item, IDictionary<ITraceSegment, List<SlotRecord>> traceDic, IDictionary<int, double> wireLengths, OpsSlotSocket slot, ref double cableLength)
        {
            foreach (ItemComposite child in item.Children)
            {
                CollectWires(child, traceDic, wireLengths, slot,ref cableLength);
            }

            BusSegmentItem busItem = item as BusSegmentItem;

            if (busItem == null)
            {
                return;
            }

            if (!busItem.TakeIntoAccount)
            {
                return;
            }

            // A wire without a database id is skipped entirely: no slot records, no length.
            if (busItem.Wire.DbId <= 0)
            {
                return;
            }

            var wire = busItem.Wire;
            
            double length = 0;          

            foreach (ITraceSegment traceSegment in busItem.Segments)
            {
                List<SlotRecord> slotRecords;

                // The first visit to a trace segment creates its empty record list, so later slots
                // and wires append to the same list.
                if (!traceDic.TryGetValue(traceSegment, out slotRecords))
                {
                    slotRecords = new List<SlotRecord>();
                    traceDic.Add(traceSegment, slotRecords);
                }

                bool hasSlotRecord = false;
                SlotRecord slotRecord = null;

                // A record matches only the same slot object and the same wire DbId. When a slot's
                // route crosses one segment twice with one wire, for example out and back in a
                // ring, that record reaches Count 2 instead of gaining a duplicate.
                foreach (var record in slotRecords)
                {
                    if (record.Slot == slot && record.Cord.DbId == busItem.Wire.DbId)
                    {
                        slotRecord = record;
                        hasSlotRecord = true;
                        break;
                    }
                }

                if (!hasSlotRecord)
                {
                    slotRecord = new SlotRecord(slot, wire);
                    slotRecord.Count = 1;
                    slotRecords.Add(slotRecord);
                }
                else
                {
                    slotRecord.Count++;
                }

                // The item's length is the plain sum of its trace segment lengths. Segments of 3.5
                // and 2.0 add 5.5 both to this wire's total and to the slot's cable length.
                length += traceSegment.Length;
            }

            // A new wire id starts at 0 so the following sum has an entry to add to.
            if (!wireLengths.ContainsKey(wire.DbId))
            {
                wireLengths.Add(wire.DbId, 0);
            }

            wireLengths[wire.DbId] = wireLengths[wire.DbId] + length;
            cableLength += length;
        }

        /// <summary>
        /// Turns the collected records into cables on the physical traces. Keys that are not
        /// ScsTraceSegment, or whose RealTrace is not a wire trace, are skipped silently.
        /// </summary>
        private void CalculateSums(IDictionary<ITraceSegment, List<SlotRecord>> traceDic)
        {
            foreach (var sections in traceDic)
            {
                ScsTraceSegment trace = sections.Key as ScsTraceSegment;

                if (trace == null)
                {
                    continue;
                }

                IScsWireTraceSegment realTrace = trace.RealTrace as IScsWireTraceSegment;

                if (realTrace == null)
                {
                    continue;
                }

                foreach (var slotRecord in sections.Value)
                {
                    // One control cable of the OPS application per record. It is tagged with the
                    // segment id, the slot's AcId, a new GlobalId, the cord's Db and the number of
                    // times the slot used the segment with that cord.
                    realTrace.AppendCable(ApplicationTypeEnum.OPS, CableTypeEnum.CONTROL, trace.SegmentId, slotRecord.Slot.AcId, new GlobalId(),
                        slotRecord.Cord.Db, slotRecord.Count);
                }

                // Marked modified once per trace, after all its records are appended.
                trace.RealTrace.Modify();
            }
        }

        /// <summary>
        /// Deletes the group-segment markers that SavePath creates: those bound to an
        /// OpsSlotSocket, plus any with no group at all. ToList fixes the set before deletion, so
        /// deleting does not alter the sequence being enumerated.
        /// </summary>
        public static void Clear(AcadNet net)
        {
            var segments = (from node in net.Nodes.OfType<ElGroupSegment>()
                            select node into seg
                            where seg.Group == null || seg.Group is OpsSlotSocket
                            select seg).ToList();

            foreach (ElGroupSegment seg in segments)
            {
                seg.Delete();
            }
        }

        /// <summary>
        /// The route tree is built first, and only then recorded on the canals of the traces it
        /// uses.
        /// </summary>
        public OpsBusNet Build(OpsSlotSocket slotSocket)
        {
            OpsBusNet busNet = InnerBuild(slotSocket);

            SavePath(busNet, slotSocket);

            return busNet;
        }

        private void SavePath(OpsBusNet net, OpsSlotSocket slotSocket)
        {
            SavePathInternal(net.RootItem.Children, slotSocket);  
        }

        /// <summary>
        /// For each path segment, finds the ScsCanal child of each real trace and binds one
        /// ElGroupSegment in it to the slot socket. Recursion continues only into items that are
        /// BusPointItem.
        /// </summary>
        private void SavePathInternal(IEnumerable<IItem> children, OpsSlotSocket slotSocket)
        {
            foreach (IItem item in children)
            {
                BusSegmentItem busSegmentItem = item as BusSegmentItem;

                if (busSegmentItem != null)
                {
                    foreach (var traceSeg in busSegmentItem.Segments)
                    {
                        var trace = traceSeg.RealTrace as ScsTrace;

                        if (trace != null)
                        {
                            var canal = trace.GetChild<ScsCanal>(typeof(ScsCanal));

                            if (canal != null)
                            {
                                // The existence check keeps at most one marker per canal and
                                // socket, even when several segments share a canal or Build runs
                                // again.
                                bool exist = canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment)).Any(elGroupSegment => elGroupSegment.Group == slotSocket);
                                if (!exist)
                                {
                                    var groupSegment = AddGroupSegment(canal);
                                    // The object reference and the socket's AcId are both set
                                    // before Save.
                                    groupSegment.GroupRef.RefObject = slotSocket;
                                    groupSegment.GroupId = slotSocket.AcId;
                                    groupSegment.Save();
                                }
                            }
                        }
                    }
                }

                BusPointItem busPointItem = item as BusPointItem;

                if (busPointItem != null)
                {
                    SavePathInternal(busPointItem.Children, slotSocket);
                }
            }
        }

        /// <summary>
        /// Creates a group segment in the canal's own database. When the canal lies on a paper
        /// (paperId &gt; 0), that database is made current for the creation. The finally block
        /// restores the previous one even if creation throws. The group is added to the canal only
        /// when the cast succeeded, and null is returned otherwise.
        /// </summary>
        private ElGroupSegment AddGroupSegment(ScsCanal canal)
        {
            ElGroupSegment group = null;

            try
            {
                if (canal.AcId.paperId > 0)
                {
                    AcadServices.Database.setDataBase(canal.AcId.paperId);
                }
                
                group = DoCreator.Create(typeof(ElGroupSegment)) as ElGroupSegment;
            }
            finally
            {
                if (canal.AcId.paperId > 0)
                {
                    AcadServices.Database.remDataBase();
                }                
            }

            if (group != null)
            {
                canal.AddChild(group);
            }

            return group;
        }
        #region build

        /// <summary>
        /// The build pipeline in order: chain slaves and branches, optionally close the ring, apply
        /// the first box's cord, clear the routed-box list, number boxes, reset box links, then
        /// route wires. Returns null only for a null socket; with no slaves the tree holds just the
        /// root point.
        /// </summary>
        private OpsBusNet InnerBuild(OpsSlotSocket slotSocket)
        {
            // Segment numbers start at 1 and are passed by ref through every routing call, so
            // numbers in one build are unique and sequential.
            int stCounter = 1;
            OpsSlotSocket currentSlotSocket = slotSocket;
            // Starting at -1 lets the first slave with any train number of 0 or more qualify in
            // GetNextObject.
            int currentNumber = -1;

            if (slotSocket == null)
            {
                return null;
            }

            IControlDevice controlDevice = slotSocket.MainAcadNodeOwner as IControlDevice;

            // A dash is used as the control name when the socket's owner is not a control device.
            string controlName = "-";

            if (controlDevice != null)
            {
                controlName = controlDevice.ControlDeviceNumber;
            }

            List<OpsSlotSocket> slaveSocketList = slotSocket.GetSlaveSlotsByNumber();

            // Defaults to 1 when the socket has no net. Only its size matters: above 4000 and
            // above 15000 nodes GetLazyPath searches deeper.
            int nodeCount = 1;

            if (slotSocket.Net != null)
            {
                nodeCount = slotSocket.Net.Nodes.Count;
            }

            OpsBusNet net = new OpsBusNet();

            net.RootItem = new BusMainPointItem(slotSocket);

            if (slaveSocketList.Count == 0)
            {
                return net;
            }

            ScsCord usingCord = slotSocket.UsingCord;

            PointItem lastItem = RouteWay(net.RootItem, ref stCounter, controlName, nodeCount, ref currentNumber, slaveSocketList, usingCord, slotSocket);

            // A ring is closed only when the output is a loop (BUS) whose topology is RING.
            if(slotSocket.Db.LinkType == OpsLinkTypeEnum.BUS && slotSocket.Db.BusSlotType == OpsTrainTopologyTypeEnum.RING)
            {
                // lastItem is the last point added by RouteWay, or the root itself when no next
                // point was found.
                MakeRing(net.RootItem, lastItem.MainObject, lastItem, ref stCounter, controlName, nodeCount, currentSlotSocket);
            }

            // Runs before the boxes are numbered; it only rewires the segments leading to the
            // first box.
            RoutCable(net.RootItem);

            // Emptied before box numbering and wire routing, so this build starts without entries
            // left by an earlier one.
            BoxPointItem.RoutedList.Clear();

            MarkBoxes(net.RootItem);
            ResetBoxLinks(net);
           
            // The wire router runs last, after every box link has been reset to unrouted.
            WireRouter router = new WireRouter();
            router.RouteWire(net.RootItem);

            return net;
        }

        /// <summary>
        /// Clears IsRouted on the box links of the master socket and of each point directly under
        /// the root. For control devices this covers the links of all their slot sockets, for boxes
        /// the links of all contact groups, and for other objects their own links. Points nested
        /// inside branches are not visited.
        /// </summary>
        private void ResetBoxLinks(OpsBusNet busNet)
        {
            foreach (var link in (busNet.RootItem.SlotSocket.GetChildren<OpsBoxLink>(typeof(OpsBoxLink))))
            {
                link.IsRouted = false;
            }

            foreach (var child in busNet.RootItem.Children)
            {
                PointItem point = child as PointItem;

                if (point == null)
                {
                    continue;
                }

                if (point.MainObject is IControlDevice)
                {
                    foreach (OpsSlotSocket slotSocket in (point.MainObject).GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)))
                    {
                        foreach (var link in slotSocket.GetChildren<OpsBoxLink>(typeof(OpsBoxLink)))
                        {
                            link.IsRouted = false;
                        }
                    }
                }else if (point.MainObject is OpsBox)
                {
                    var box = point.MainObject as OpsBox;

                    foreach (var contactGroup in box.GetChildren< OpsBoxContactGroup>(typeof( OpsBoxContactGroup)))
                    {
                        foreach (var link in contactGroup.GetChildren<OpsBoxLink>(typeof(OpsBoxLink)))
                        {
                            link.IsRouted = false;
                        }
                    }
                }
                else
                {
                    var bus = point.MainObject;

                    foreach (var link in bus.GetChildren<OpsBoxLink>(typeof(OpsBoxLink)))
                    {
                        link.IsRouted = false;
                    }
                }
            }
        }

        /// <summary>
        /// Numbers boxes in the order GetChildren returns them. Only boxes without a train number
        /// (-1) that serve exactly one socket are numbered. Example: three such boxes get 1, 2, 3;
        /// a box that is already numbered, or serves two sockets, keeps its value and uses no
        /// number.
        /// </summary>
        private void MarkBoxes(BusPointItem root)
        {
            int boxNumber = 1;
            foreach (BoxPointItem boxItem in root.GetChildren<BoxPointItem>())
            {
                if (boxItem.Box.TrainNumber == -1 && boxItem.Box.GetServeSocketList().Count == 1)
                {
                    boxItem.Box.TrainNumber = boxNumber;
                    boxItem.Box.Modify();
                    boxNumber++;
                }
            }
        }

        /// <summary>
        /// Closes a ring using the first box directly under the root. With no box, or with a
        /// same-cable return, one segment between the root device and the end device is added,
        /// carrying the master cord, followed by a point for the master socket. Otherwise the
        /// return is traced through the boxes. If no path is found nothing is added.
        /// </summary>
        private void MakeRing(BusPointItem root, IAcadObject endDevice, PointItem endItem, ref int segmentCounter, string controlDeviceName, int nodeCount, OpsSlotSocket masterSlotSocket)
        {
            BoxPointItem box = null;

            foreach (var child in root.Children)
            {
                if (child is BoxPointItem)
                {
                    box = child as BoxPointItem;
                    break;
                }
            }

            if (box == null || box.ContactGroup.BoxCableRouting == OpsBoxCableRoutingEnum.SAME_CABLE_RETURN)
            {
                var segment = GetPathSegment(root.MainObject, endDevice, ref segmentCounter, controlDeviceName, nodeCount, masterSlotSocket);

                if (segment == null)
                {
                    return;
                }

                segment.Wire = masterSlotSocket.UsingCord;

                root.Children.Add(segment);

                root.Children.Add(new BusPointItem(masterSlotSocket, masterSlotSocket.UsingCord));
            }
            else
            {
                FindReturnWay(endItem, root, ref segmentCounter, controlDeviceName, nodeCount, masterSlotSocket);
            }
        }

        /// <summary>
        /// Only starts from a box. Each box is asked for its return point, and a segment plus that
        /// point are appended to the root. The walk continues from the returned point while it is a
        /// box with a further return. It stops at the first point with no path segment.
        /// </summary>
        private void FindReturnWay(PointItem lastItem, PointItem rootItem, ref int segmentCounter, string controlDeviceName, int nodeCount, OpsSlotSocket masterSlotSocket)
        {
            BoxPointItem box = lastItem as BoxPointItem;

            if (box == null)
            {
                return;
            }

            PointItem retItem = GetReturnWay(box, masterSlotSocket);
            PointItem prev = lastItem;
            
            while (retItem != null)
            {
                var segment = GetPathSegment(prev.MainObject, retItem.MainObject, ref segmentCounter, controlDeviceName, nodeCount, masterSlotSocket);

                if (segment == null)
                {
                    return;
                }

                rootItem.Children.Add(segment);

                rootItem.Children.Add(retItem);

                prev = retItem;

                retItem = GetReturnWay(prev as BoxPointItem, masterSlotSocket);
            }
        }

        private PointItem GetReturnWay(BoxPointItem boxItem, OpsSlotSocket masterSlotSocket)
        {
            if (boxItem == null)
            {
                return null;
            }

            // The master socket's parent is passed as OpsDevice, or as null when the parent is
            // another type.
            return boxItem.GetReturnWay(masterSlotSocket.ParentObject as OpsDevice);
        }

        /// <summary>
        /// Gives the first box's contact-group cord to every segment directly under the root that
        /// comes before that box. Nothing changes when there is no box or its cord has no DbId.
        /// Segments after the first box keep their wires.
        /// </summary>
        private void RoutCable(PointItem root)
        {
            ScsCord wire = GetFirstWire(root as BusMainPointItem);

            if (wire == null)
            {
                return;
            }

            foreach (var child in root.Children)
            {
                if (child is BoxPointItem)
                {
                    break;

                }

                BusSegmentItem segment = child as BusSegmentItem;

                if (segment != null)
                {
                    (child as BusSegmentItem).Wire = wire;
                }                
            }
        }

        /// <summary>
        /// Returns the cord of the first box point directly under the root, but only when that cord
        /// has a positive DbId; otherwise null.
        /// </summary>
        private ScsCord GetFirstWire(BusMainPointItem root)
        {
            BoxPointItem item = null;

            foreach (var child in root.Children)
            {
                if (child is BoxPointItem)
                {
                    item = child as BoxPointItem;
                    break;
                }
            }

            if(item != null && item.ContactGroup.UsingCord.DbId > 0)
            {
                return item.ContactGroup.UsingCord;
            }

            return null;
        }


        /// <summary>
        /// Builds the main chain flat under the root as segment, point, segment, point and so on,
        /// until GetNextObject returns null. At a short-circuit protection device, each master
        /// socket becomes a numbered branch under that point, routed by RouteWayOld. Returns the
        /// last point added, or the root when none was.
        /// </summary>
        private PointItem RouteWay(PointItem rootItem, ref int segmentCounter, string controlDeviceName, int nodeCount, ref int currentNumber, List<OpsSlotSocket> slaveSocketList, ScsCord usingCord, OpsSlotSocket slotSocket)
        {
            PointItem nextItem = GetNextObject(rootItem, ref currentNumber, slaveSocketList, usingCord);
            PointItem prevItem = rootItem;

            while (nextItem != null)
            {
                BusSegmentItem busSegmentItem = GetPathSegment(prevItem.MainObject, nextItem.MainObject, ref segmentCounter, controlDeviceName, nodeCount, slotSocket);

                // When no path exists, a numbered placeholder segment marked unrouted and coloured
                // red keeps the chain going and shows the gap.
                if (busSegmentItem == null)
                {
                    busSegmentItem = new BusSegmentItem(segmentCounter++, controlDeviceName);

                    busSegmentItem.IsRouted = false;
                    busSegmentItem.TextColor = CwColors.Red;
                }

                rootItem.Children.Add(busSegmentItem);

                rootItem.Children.Add(nextItem);

                
                if (nextItem.MainObject is OpsShortCircuitProtectionDevice)
                {
                    int number = 1;
                    List<OpsSlotSocket> masterSocketList = (nextItem.MainObject).GetMasterSlotSockets();
                    
                    for (int i = 0; i < masterSocketList.Count; i++)
                    {
                        var socket = masterSocketList[i];

                        // A branch uses its socket's own cord when that has a DbId, otherwise the
                        // main cord. Example: socket cord 0 and main cord 42 give 42.
                        int branchUsingCordId = socket.UsingCord.DbId > 0 ? socket.UsingCord.DbId : usingCord.DbId;

                        BranchPointItem branchItem = new BranchPointItem(number);

                        nextItem.Children.Add(branchItem);

                        // Here sockets without slaves still get a branch item, unlike in
                        // RouteWayOld.
                        bool isLast = i == (masterSocketList.Count - 1);

                        RouteWayOld(branchItem, nextItem, socket.GetSlaveSlotsByNumber(), branchUsingCordId, isLast, ref segmentCounter, controlDeviceName, nodeCount, usingCord, slotSocket);

                        number++;
                    }
                }

                prevItem = nextItem;

                nextItem = GetNextObject(prevItem, ref currentNumber, slaveSocketList, usingCord);                
            }
            return prevItem;
        }

        /// <summary>
        /// Routes one branch through its slaves in list order, linking each from the previous
        /// device. The branch stops at the first slave with no path; no placeholder is added.
        /// Nested protection devices open sub-branches recursively. Returns the last point added,
        /// or null.
        /// </summary>
        private PointItem RouteWayOld(ItemComposite root, PointItem prevSocketItem, List<OpsSlotSocket> slaveSlots, int wireId, bool isLast, ref int segmentCounter, string controlDeviceName, int nodeCount, ScsCord usingCord, OpsSlotSocket slotSocket)
        {
            PointItem result = null;
            IBusDevice prevDevice = prevSocketItem.MainObject;

            if (prevDevice == null)
            {
                return null;
            }

            foreach (OpsSlotSocket slot in slaveSlots)
            {
                BusPointItem busPointItem = new BusPointItem(slot, usingCord);
                IBusDevice curDevice = busPointItem.MainObject;

                BusSegmentItem busSegmentItem = GetPathSegment(prevDevice, curDevice, ref segmentCounter, controlDeviceName, nodeCount, slotSocket);
                if (busSegmentItem == null)
                {
                    break;
                }
                // Every segment in the branch carries the branch's cord id.
                busSegmentItem.Wire.DbId = wireId;

                root.Children.Add(busSegmentItem);

                root.Children.Add(busPointItem);
           

                if (curDevice is OpsShortCircuitProtectionDevice)
                {
                    int number = 1;
                    List<OpsSlotSocket> masterSocketList = curDevice.GetMasterSlotSockets();
                   
                    for (int i = 0; i < masterSocketList.Count; i++)
                    {
                        var socket = masterSocketList[i];

                        List<OpsSlotSocket> socketSlaves = socket.GetSlaveSlotsByNumber();

                        // Sockets without slaves are skipped before the number is incremented, so
                        // branch numbers stay consecutive among non-empty branches.
                        if (socketSlaves.Count == 0)
                        {
                            continue;
                        }

                        int branchUsingCordId = socket.UsingCord.DbId > 0 ? socket.UsingCord.DbId : usingCord.DbId;

                        BranchPointItem branchItem = new BranchPointItem(number);

                        busPointItem.Children.Add(branchItem);
                        
                        bool isLastBranch = i == (masterSocketList.Count - 1);

                        // isLast is passed down only through the last branch of the last branch.
                        RouteWayOld(branchItem, busPointItem, socketSlaves, branchUsingCordId, isLastBranch ? isLast : false, ref segmentCounter, controlDeviceName, nodeCount, usingCord, slotSocket);

                        number++;
                    }
                }

                result = busPointItem;

                prevDevice = curDevice;
            }
            return result;
        }

        /// <summary>
        /// Decides the point after pointItem. Objects the point itself names take priority: a
        /// contact group becomes a new box point, an already visited box point is reused, and a bus
        /// point is reused while currentNumber jumps to its device's train number. Otherwise the
        /// first slave socket in list order whose device's TrainNumber exceeds currentNumber is
        /// taken. Example: train numbers 1, 2, 3 with currentNumber 1 yield the socket numbered 2,
        /// and currentNumber becomes 2.
        /// </summary>
        private PointItem GetNextObject(PointItem pointItem, ref int currentNumber, IEnumerable<OpsSlotSocket> slaveSocketList, ScsCord usingCord)
        {
            object nextObject = pointItem.GetNextObjcet();

            //Шкаф
            if (nextObject is Box.OpsBoxContactGroup)
            {
                return new BoxPointItem(nextObject as Box.OpsBoxContactGroup, pointItem.MainObject);
            }
            //Уже посещенный шкаф
            if (nextObject is BoxPointItem)
            {
                return nextObject as BoxPointItem;
            }

            //Шина
            if (nextObject is BusPointItem)
            {
                BusPointItem item = nextObject as BusPointItem;
                OpsDevice opsDevice = item.MainObject as OpsDevice;

                if (opsDevice != null)
                {
                    currentNumber = opsDevice.TrainNumber;
                }

                return item;
            }

            //Иначе ищем подходящий ведомый слот
            foreach (OpsSlotSocket socket in slaveSocketList)
            {
                OpsDevice device = socket.ParentObject as OpsDevice;

                // A socket whose parent is not an OpsDevice ends the search at once, even if later
                // sockets would qualify.
                if (device == null)
                {
                    return null;
                }

                if (device.TrainNumber > currentNumber)
                {
                    currentNumber = device.TrainNumber;
                    return new BusPointItem(socket, usingCord);
                }
            }

            return null;
        }



        #region trace routing

        /// <summary>
        /// With Estimation on the same paper, the estimation result is final, even when it is null.
        /// With Estimation across papers, a null level estimate falls back to the graph search. Any
        /// other method goes straight to the graph search.
        /// </summary>
        private BusSegmentItem GetPathSegment(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName, int nodeCount, OpsSlotSocket slotSocket)
        {
            bool isSameLevel = masterObj.AcId.paperId == slaveObj.AcId.paperId;

            if (isSameLevel && TraceRoutingMethod == TraceRoutingMethodEnum.Estimation)
            {
                return PathEstimationCalculator.GetPathSegmentEstimation(masterObj, slaveObj, ref segmentCounter, controlDeviceName);
            }

            if (TraceRoutingMethod == TraceRoutingMethodEnum.Estimation)
            {
                var res = PathEstimationCalculator.GetPathSegmentDifferentLevelEstimation(masterObj, slaveObj, ref segmentCounter, controlDeviceName);

                if (res != null)
                {
                    return res;
                }
            }

            return GetPathSegmentDijkstra(masterObj, slaveObj, ref segmentCounter, controlDeviceName, nodeCount, slotSocket);
        }

        /// <summary>
        /// Tries the cheap depth-limited search first, then Dijkstra with the slot socket as
        /// filter, then Dijkstra unfiltered. The filter is cleared in finally, so an exception
        /// cannot leave it set on the net's shared algorithm.
        /// </summary>
        private BusSegmentItem GetPathSegmentDijkstra(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName, int nodeCount, OpsSlotSocket slotSocket)
        {
            var lazyPath = GetLazyPath(masterObj, slaveObj, ref segmentCounter, controlDeviceName, nodeCount);

            if (lazyPath != null)
            {
                return lazyPath;
            }

            var net = masterObj.Net;

            if (net.DijkstraAlgorithm == null)
            {
                return null;
            }

            DijkstraCounter++;

            BusSegmentItem busSegmentWithFilter;

            try
            {
                net.DijkstraAlgorithm.FilterObject = slotSocket;

                busSegmentWithFilter = GetPathSegmentDijkstraInternal(masterObj, slaveObj, ref segmentCounter, controlDeviceName);
            }
            finally
            {
                net.DijkstraAlgorithm.FilterObject = null;
            }

            if (busSegmentWithFilter != null)
            {
                return busSegmentWithFilter;
            }

            BusSegmentItem busSegment = GetPathSegmentDijkstraInternal(masterObj, slaveObj, ref segmentCounter, controlDeviceName);

            if (busSegment == null)
            {
                NotFoundCounter++;
            }

            return busSegment;
        }

        /// <summary>
        /// Runs a full Dijkstra from each joint of the master until one reaches any joint of the
        /// slave. The first way found becomes a segment whose trace segments follow the way's
        /// bridge order, without duplicates. The counter is used and advanced only on success.
        /// </summary>
        private static BusSegmentItem GetPathSegmentDijkstraInternal(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName)
        {
            foreach (Galmeria.Common.Nets.INode node in masterObj.Nodes)
            {
                IJointObject joint = node as IJointObject;

                if (joint == null)
                {
                    continue;
                }
                PerfomanceMeasurement.StartPerfomanceAccumulator("DijkstraAlgorithm.DoDijkstra");
                DijkstraResult res = masterObj.Net.DijkstraAlgorithm.DoDijkstra(joint);
                PerfomanceMeasurement.StopPerfomanceAccumulator("DijkstraAlgorithm.DoDijkstra");
                foreach (Galmeria.Common.Nets.INode slaveNode in slaveObj.Nodes)
                {
                    IJointObject slaveJoint = slaveNode as IJointObject;

                    if (slaveJoint == null)
                    {
                        continue;
                    }

                    DijkstraShotestWay wayRes = res.GetWay(slaveJoint);

                    if (wayRes != null)
                    {
                        BusSegmentItem busSegmentItem = new BusSegmentItem(segmentCounter++, controlDeviceName);

                        for (int j = 0; j < wayRes.bridges.Count; j++)
                        {
                            ITraceSegment segment = wayRes.bridges[j].segment as ITraceSegment;

                            if (!busSegmentItem.Segments.Contains(segment))
                            {
                                busSegmentItem.Segments.Add(segment);
                            }
                        }

                        return busSegmentItem;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Escalates search depth with net size. Depth 3 is always tried; 5 is added above 4000
        /// nodes; 7 and 9 are added above 15000. Example: 5000 nodes try 3 then 5; 20000 nodes try
        /// 3, 5, 7, 9. The counter is passed by value, and the finally advances it once, only when
        /// a segment was found.
        /// </summary>
        private BusSegmentItem GetLazyPath(IAcadObject masterObj, IAcadObject slaveObj, ref int segmentCounter, string controlDeviceName, int nodeCount)
        {
            int maxDepth = 3;

            BusSegmentItem busSegmentItem = null;

            try
            {
                busSegmentItem = GetLazySegmentItem(masterObj, slaveObj, segmentCounter, controlDeviceName, maxDepth);

                if (busSegmentItem != null)
                {
                    LazyCounter3++;
                    return busSegmentItem;
                }

                if (nodeCount > 4000)
                {
                    maxDepth = 5;

                    busSegmentItem = GetLazySegmentItem(masterObj, slaveObj, segmentCounter, controlDeviceName, maxDepth);

                    if (busSegmentItem != null)
                    {
                        LazyCounter5++;
                        return busSegmentItem;
                    }
                }

                if(nodeCount > 15000)
                {
                    maxDepth = 7;

                    busSegmentItem = GetLazySegmentItem(masterObj, slaveObj, segmentCounter, controlDeviceName, maxDepth);

                    if (busSegmentItem != null)
                    {
                        LazyCounter7++;
                        return busSegmentItem;
                    }

                    maxDepth = 9;

                    busSegmentItem = GetLazySegmentItem(masterObj, slaveObj, segmentCounter, controlDeviceName, maxDepth);

                    if (busSegmentItem != null)
                    {
                        LazyCounter9++;
                        return busSegmentItem;
                    }
                }
            }finally
            {
                if (busSegmentItem != null)
                {
                    segmentCounter++;
                }
            }

            return busSegmentItem;
        }

        /// <summary>
        /// The item is numbered before searching, with the current counter value. Segments are
        /// added only along a successful path, so a failed joint leaves the list empty for the next
        /// one. FindSlave appends them while unwinding from the slave end, and Reverse restores
        /// master-to-slave order.
        /// </summary>
        private BusSegmentItem GetLazySegmentItem(IAcadObject masterObj, IAcadObject slaveObj, int segmentCounter, string controlDeviceName, int maxDepth)
        {
            BusSegmentItem busSegmentItem = new BusSegmentItem(segmentCounter, controlDeviceName);

            foreach (Galmeria.Common.Nets.INode node in masterObj.Nodes)
            {
                IJointObject joint = node as IJointObject;

                if (joint == null)
                {
                    continue;
                }

                if (FindSlave(busSegmentItem, null, joint, slaveObj, 0, maxDepth))
                {
                    busSegmentItem.Segments.Reverse();

                    return busSegmentItem;         
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search from joint to trace segment to another joint. The first pass checks
        /// the joint's non-trace neighbours. A neighbour that is the slave means success. At depth
        /// above 0, meeting any other non-trace neighbour first fails this branch, so intermediate
        /// joints must link only to traces. Only the previous joint is excluded, not earlier ones;
        /// maxDepth bounds revisits.
        /// </summary>
        private bool FindSlave(BusSegmentItem busSeg, IJointObject prevJoint, IJointObject joint, IAcadObject slaveObj, int depth, int maxDepth)
        {
            if(depth > maxDepth)
            {
                return false;
            }

            foreach (Galmeria.Common.Nets.INode node in (joint as Node).Nodes)
            {
                ScsTraceSegment trace = node as ScsTraceSegment;

                if (trace == null)
                {
                   if(node == slaveObj)
                    {
                        return true;
                    }else if(depth != 0)
                    {
                        return false;
                    }
                }

            }

            // With maxDepth 3, the master joint, then traces A, B, C to a joint touching the
            // slave, succeeds. C, B, A are added while unwinding. A fourth hop would return false
            // at depth 4.
            foreach (Galmeria.Common.Nets.INode node in (joint as Node).Nodes)
            {
                ScsTraceSegment trace = node as ScsTraceSegment;

                if (trace != null)
                {
                    foreach (Galmeria.Common.Nets.INode inner in trace.Nodes)
                    {
                       IJointObject innerJoint = inner as IJointObject;

                        if (innerJoint != null && innerJoint != joint && innerJoint != prevJoint && FindSlave(busSeg,joint, innerJoint, slaveObj, depth + 1, maxDepth))
                        {
                            busSeg.Segments.Add(trace);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        #endregion

        /// <summary>
        /// Shared by all builders. Estimation enables the estimation calculators in GetPathSegment;
        /// any other value uses only the lazy search and Dijkstra.
        /// </summary>
        public static TraceRoutingMethodEnum TraceRoutingMethod
        {
            get
            {
                return _traceRoutingMethos;
            }
            set
            {
                _traceRoutingMethos = value;
            }
        }



    }
}
