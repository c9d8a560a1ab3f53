using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;
using Galmeria.WC;
using WsAcadWrapper;

namespace Galmeria.Studio.Tests.Wc
{
    /// <summary>
    /// The line's checks run by 003's check service as the line's project runs its check list (OpsScsProject.RunChecks), each
    /// over the net through the accumulator the WC checks create, on the CAD stand-in that the plug-in's start (104) runs on.
    /// </summary>
    public class WcCheckTests
    {
        /// <summary>The node attached to a wise object drawn at the position, a contour's with its vertices.</summary>
        private static T Drawn<T>(T node, Point3d position, params Point3d[] vertices) where T : AcadNode
        {
            IWsWoWrapper wo = CadShell.Host.WoFactory.NewWsWoWrapper();
            wo.Create(WiseObjectType.WO_NODE, ClassType.CLASS_ELEMENT, 0, ObjectId.Null, ObjectId.Null);
            wo.Node.CadPosition = position;
            CadShell.Host.Objects.Find(wo.GlbId).Properties["ContourVertexArray"] = vertices;
            node.Attach(wo);
            return node;
        }

        private static Point3d[] Square(double size)
        {
            return new[] { new Point3d(0, 0, 0), new Point3d(size, 0, 0), new Point3d(size, size, 0), new Point3d(0, size, 0) };
        }

        /// <summary>The project's check run over the net, silent: the checks of its list, run.</summary>
        private static List<CaeBaseCheck> RunProjectChecks(Core.IStudio studio, string name, AcadNet net)
        {
            List<CaeBaseCheck> checks = null;
            CadShell.WithProject(studio, name, project => checks = ((CaeProject)project.Object).RunChecks(true, net));
            return checks;
        }

        [Fact]
        public void TheCanalFillingCheckReportsTheTraceOfACanalFilledPastAHundredPercent()
        {
            CadShell.Run(studio =>
            {
                // The fillings the cable grooming writes on the canals: a full one passes, one past 100 % fails.
                var trace = new ScsTrace();
                var full = new ScsCabelCanal { Filling = 100 };
                var overfilled = new ScsCabelCanal { Filling = 100.5 };
                trace.ContentList.Add(full);
                trace.ContentList.Add(overfilled);
                AcadNet net = AcadNet.NewNet();
                net.AddVirtualNode(trace);

                var check = RunProjectChecks(studio, "canalcheck", net).OfType<WcCheckCanalFilling>().Single();

                CaeCheckErrorObj error = Assert.Single(check.ErrorList);
                Assert.Same(trace, Assert.Single(error.ErrorObject));
                Assert.Equal(1, check.CountErrorObject);
                Assert.Equal(1, check.CountSuccObject);
            });
        }

        [Fact]
        public void TheRoomChecksPlaceTheObjectsByTheirDrawnPositionsAndReportTheDeviceInNoRoom()
        {
            CadShell.Run(studio =>
            {
                // Floor 2 of building 1, a room of it in its corner, a device in the room and one on the floor outside it.
                var floor = Drawn(new ScsFloorContour { RoomFloor = 2, BuildingIndex = 1 }, new Point3d(50, 50, 0), Square(100));
                var room = Drawn(new ScsRoomContour(), new Point3d(5, 5, 0), Square(10));
                room.RoomFloor = 2;
                room.BuildingIndex = 1;
                room.RoomName = "201";
                var inRoom = Drawn(new AcadNode(), new Point3d(5, 5, 0));
                var outside = Drawn(new AcadNode(), new Point3d(50, 50, 0));
                AcadNet net = AcadNet.NewNet();
                foreach (AcadNode node in new AcadNode[] { floor, room, inRoom, outside })
                    net.AddVirtualNode(node);

                var check = RunProjectChecks(studio, "roomcheck", net).OfType<WcRoomCheck>().Single();

                // The room lies on its floor with its numbers; only the device outside the room is reported.
                CaeCheckErrorObj error = Assert.Single(check.Children.Cast<CaeBaseCheck>().SelectMany(c => c.ErrorList));
                Assert.Same(outside, Assert.Single(error.ErrorObject));
                Assert.Equal(1, check.CountErrorObject);
            });
        }

        [Fact]
        public void TheOnePlaneCheckReportsARoomWhoseVerticesDoNotShareOneZ()
        {
            CadShell.Run(studio =>
            {
                // A room whose third vertex is 3 above the others.
                var room = Drawn(new ScsRoomContour(), new Point3d(5, 5, 0), new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(10, 10, 3), new Point3d(0, 10, 0));
                room.RoomName = "101";
                AcadNet net = AcadNet.NewNet();
                net.AddVirtualNode(room);

                var check = RunProjectChecks(studio, "oneplanecheck", net).OfType<CaeOnePlaneCheck>().Single();

                CaeCheckErrorObj error = Assert.Single(check.ErrorList);
                Assert.Equal("Помещение '101' лежит не в одной плоскости", error.ErrorMsg);
                Assert.Same(room, Assert.Single(error.ErrorObject));
                Assert.Equal(1, check.CountErrorObject);
            });
        }
    }
}
