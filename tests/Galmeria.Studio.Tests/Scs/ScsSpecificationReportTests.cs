using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;
using Galmeria.WireCommon.Reports;
using Xunit;

namespace Galmeria.Studio.Tests.Scs
{
    /// <summary>
    /// The specification of 014 (SpecificationUpdateCmd's model, SpecBuildingModel) collecting its rows per building and floor
    /// from a drawing's net, on the CAD stand-in that the plug-in's start (104) runs on.
    /// </summary>
    public class ScsSpecificationReportTests
    {
        [Fact]
        public void TheRowsOfATraceAreCollectedUnderItsFloorAndTheRestUnderNoFloor()
        {
            CadShell.Run(studio =>
            {
                var floor = new ScsFloorContour { BuildingIndex = 1, RoomFloor = 2 };
                var placed = new ScsTrace();
                var tray = new ScsGutterCanal();
                placed.ContentList.Add(tray);
                ((IAreaContour)floor).AreaObjects.Add(placed);
                ((IAreaObject)placed).AreaContours.Add(floor);
                var loose = new ScsTrace();
                var channel = new ScsCabelCanal();
                loose.ContentList.Add(channel);

                AcadNet net = AcadNet.NewNet();
                net.AddVirtualNode(floor);
                net.AddVirtualNode(placed);
                net.AddVirtualNode(loose);

                var model = new SpecBuildingModel();
                model.InitializeReport(net);

                SpecificationBuilding building = Assert.Single(model.Buildings.Values);
                Assert.Equal(1, building.BuildingId);
                SpecificationFloor second = building.GetFloor(2);
                // A trace's rows are its canals.
                Assert.Equal(new IDbSpecificationObject[] { tray }, second.SpecObjects);
                Assert.Equal(new IDbSpecificationObject[] { channel }, model.UnknownFloor.SpecObjects);
                Assert.True(model.UnknownFloor.IsUnknownFloor);
                // The report's rows: the buildings' in order, the objects of no floor last.
                Assert.Equal(new IDbSpecificationObject[] { tray, channel }, model.SpecObjects);
            });
        }
    }
}
