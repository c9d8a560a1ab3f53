/*
 * Assigns room-dependent objects to rooms by position. AutoAttach uses the given net or loads a
 * new one, collects room contours and IRoomSlave nodes, and builds a GDI+ Region from each
 * contour's curve points. It then optionally clears existing slaves and, for each slave, finds the
 * first room on the same paper whose region contains the slave's position. Finally it adds the
 * found objects to that room, sorts them and saves the modified objects. The RoomContour helper
 * carries each contour, its region and the slaves gathered for it between these steps.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using Galmeria.SCS;
using System.Linq;
using System.Drawing;

namespace Galmeria.SCS
{
    public class ScsAutoRoomAttacher : ModuleBase.CwComponent
    {
        public void AutoAttach(bool detachRoomSlaves, AcadNet net)
        {
            var curNet = net;
            // The wait cursor stays set until the using block ends, including when a step throws.
            using (GalvaRio.Utils.Cursor.SetCursor(Galmeria.Utils.BvCursors.Wait))
            {
                if (curNet == null)
                {
                    curNet = AcadNet.NewNet();
                    curNet.Load();
                }
                var roomContourList = new List<RoomContour>();
                var roomSlaveList = new List<IRoomSlave>();
                FillRoomInfo(curNet, roomContourList, roomSlaveList);

                // Detaching runs before the new slaves are added, so with the flag set, rooms end
                // with only the slaves found in this run; without it, new slaves are added to
                // those already present.
                if (detachRoomSlaves)
                {
                    DetachRoomSlaves(roomContourList);
                }

                AttachDevicesToRoom(roomContourList, roomSlaveList);
                // AttachDevicesToRoom only fills objToAttach; the rooms themselves change here,
                // after every slave has been placed.
                AddSlavesToRoom(roomContourList);

                curNet.SaveMeModifiedObjects();
            }
        }

        private void DetachRoomSlaves(IEnumerable<RoomContour> roomContourList)
        {
            foreach (var roomContour in roomContourList)
            {
                roomContour.contour.RemoveAll();
            }
        }

        private void AddSlavesToRoom(IEnumerable<RoomContour> roomContourList)
        {
            IPort port;
            foreach (var roomContour in roomContourList)
            {
                port = roomContour.contour;
                port.AddSlave(roomContour.RoomSlaves);
                roomContour.contour.SortRoomSlaves();
            }
        }

        private void AttachDevicesToRoom(List<RoomContour> roomContourList, IEnumerable<IRoomSlave> roomSlaveList)
        {
            RoomContour pointRoom;
            foreach (var roomSlave in roomSlaveList)
            {
                pointRoom = GetPointRoom(roomSlave, roomContourList);
                if (pointRoom != null)
                {
                    pointRoom.objToAttach.Add(roomSlave);
                }
            }
        }

        private void FillRoomInfo(AcadNet curNet, List<RoomContour> roomContourList, List<IRoomSlave> roomSlaveList)
        {
            roomContourList.Clear();
            roomSlaveList.Clear();

            foreach (var node in curNet.Nodes)
            {
                // These are two separate ifs, not else-if, so a node of both types lands in both
                // lists.
                if (node is ScsRoomContour)
                    roomContourList.Add(new RoomContour(node as ScsRoomContour));
                if (node is IRoomSlave)
                    roomSlaveList.Add(node as IRoomSlave);
            }

            foreach (var roomContour in roomContourList)
            {
                BuildRoomRegion(roomContour);
            }
        }

        private RoomContour GetPointRoom(IRoomSlave roomSlave, IEnumerable<RoomContour> roomContourList)
        {
            AcadObject slaveObject = roomSlave as AcadObject;
            // Slaves that are not an AcadObject have no paper id to compare and are never
            // attached.
            if (slaveObject == null)
                return null;

            // Returns the first match in net node order, so where rooms overlap, the earlier room
            // wins.
            foreach (var roomContour in roomContourList)
            { 
                // Rooms on another paper are skipped even when the coordinates match.
                if (slaveObject.AcId.paperId != roomContour.contour.AcId.paperId)
                    continue;

                if (IsPointInside(roomContour, roomSlave.Position))
                    return roomContour;
            }

            return null;
        }

        class RoomContour
        {
            public ScsRoomContour contour;
            public Region region;
            public List<IRoomSlave> objToAttach = new List<IRoomSlave>();

            public RoomContour(ScsRoomContour roomContour)
            {
                contour = roomContour;
            }

            /// <summary> Список объектов, привязываемых к помещению</summary>
            public List<AcadMasterSlaveObject> RoomSlaves
            {
                get
                {
                    var slaveList = new List<AcadMasterSlaveObject>();
                    foreach (var item in objToAttach)
                    {
                        // Only AcadMasterSlaveObject items are returned; other gathered slaves are
                        // left out of what AddSlavesToRoom adds.
                        if (item is AcadMasterSlaveObject)
                            slaveList.Add(item as AcadMasterSlaveObject);
                    }
                    return slaveList;
                }
            }
        }

        private void BuildRoomRegion(RoomContour roomContour)
        {
            var region = CreateRegion(roomContour.contour);
            roomContour.region = region;
        }

        public Region CreateRegion(AcadContour roomContour)
        {
            var pnts = roomContour.CurvePnts;
            var graphicPath = new GraphicsPath();
            // Coordinates are cast to float and Z is dropped; the Region is built from the outline
            // formed by these lines.
            graphicPath.AddLines(pnts.Select(point => new PointF((float)point.X, (float)point.Y)).ToArray());
            var region = new Region(graphicPath);

            return region;
        }

        private bool IsPointInside(RoomContour rContour, Point3d point)
        {
            // Region.IsVisible performs the point-in-region test in plain X and Y.
            return rContour.region.IsVisible(new PointF((float)point.X, (float)point.Y));
        }
    }
}
