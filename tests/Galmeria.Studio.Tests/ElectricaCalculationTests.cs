/*
 * Checks the electrical calculation on a small panel network, the border and isoline points of a
 * lighting result's grid, and a room prototype's round trip through a table file. NewPanel puts a
 * panel, its input and one output group into the net as virtual nodes, links the consumer to the
 * group through a feeder slave, and hangs a hand-made cable and the consumer's device under the
 * group net's root. The calculation tests run the power calculator or the whole net calculation
 * over that net and read the groups' results. The grid tests fill a 3 by 3 grid of unit steps and
 * read the result's border lists or isoline crossings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Tests.Electrica;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Tests
{
    /// <summary>
    /// 014's power and short-circuit calculation over a panel whose one group feeds one consumer through a 50 m cable,
    /// its room prototypes' table file, and the border points of a lighting result's grid.
    /// </summary>
    public class ElectricaCalculationTests
    {
        /// <summary>
        /// Zero for every allowance and coefficient, so the expected values can be worked from the
        /// 50 m segment and the wire's per-metre data alone.
        /// </summary>
        private class NoCableAllowances : IElCableAddLengthService
        {
            public double GetAddLength(AcadObject RealTrace) { return 0; }
            public double GetCableSafeCoef() { return 0; }
            public double GetCableSafeCoefToSpec() { return 0; }
            public double GetCableRoundCoef() { return 0; }
        }

        /// <summary>A panel (system R 30, X 40 mOhm), its input and one output group whose cable feeds the consumer.</summary>
        private static ElGroupCable NewPanel(AcadNet net, ElConsumer consumer, ScsDbCableRef cableRef, out CaeFider input, out CaeFider group)
        {
            // The service is a static field, so it is set again on each call and holds whichever
            // test ran last.
            ElGroupCable._cableInfoService = new NoCableAllowances();
            // R 30 and X 40 mOhm give a system impedance of 50 mOhm.
            var panel = new CaeShell { SystemR = 30, SystemX = 40, SystemR0 = 30, SystemX0 = 40, SystemZnull = 100 };
            input = ElNetworkPassTests.NewFider(FiderTypeEnum.INPUT_FIDER);
            group = ElNetworkPassTests.NewFider(FiderTypeEnum.OUTPUT_FIDER);
            panel.AddChild(input);
            panel.AddChild(group);
            net.AddVirtualNode(panel);
            net.AddVirtualNode(input);
            net.AddVirtualNode(group);
            var slave = new ElFiderSlave();
            consumer.AddChild(slave);
            // Consumer and slave get distinct ids, 4 and 104, so the calculation can tell them
            // apart.
            consumer.AcId = ElNetworkPassTests.Id(4);
            slave.AcId = ElNetworkPassTests.Id(104);
            ((IPort)group).AddSlave(new List<AcadMasterSlaveObject> { consumer });
            var groupNet = new ElGroupNet();
            var root = (ElGroupDevice)groupNet.Build(net, group);
            // The expected values take a SegmentLength of 50000 as 50 m, multiplying the per-metre
            // R and X by 50.
            var cable = new ElGroupCable(groupNet) { ItemObject = new ScsTraceSegment { SegmentLength = 50000 }, CableRef = cableRef };
            root.Children.Add(cable);
            // With IsNetResistance false the consumer adds no resistance of its own to the fault
            // loop.
            cable.Children.Add(new ElGroupDevice(groupNet) { ItemObject = consumer, IsNetResistance = false });
            group.FiderGroupNet = groupNet;
            return cable;
        }

        [Fact]
        public void AGroupFeedingOnlyACompensationUnitCarriesItsReactiveCurrent()
        {
            CadShell.Run(studio =>
            {
                AcadNet net = AcadNet.NewNet();
                var unit = new ElConsumer { Pnom = 0, CosPhi = 0.8, Phase = ElPhaseEnum.ABC };
                // No active power and 30 kvar reactive, so the group's current is 30 * 1000 / (U *
                // sqrt 3).
                unit.GetConsumerData()[0].Qnom = 30;
                CaeFider input, group;
                NewPanel(net, unit, new ScsDbCableRef { DbWire = new ElWire { R1 = 7.41, X1 = 0.104 } }, out input, out group);

                ScsWireCommonModule.PowerCalculator.CalculatePower(net, new[] { input, group }, new IElSupplyObject[] { input, group });

                Assert.Equal(30 * 1000 / (VoltageData.ThreePhaseVoltage * Math.Sqrt(3)), group.CalcResult.IcalcNormal, 6);
            });
        }

        [Fact]
        public void TwoParallelCablesHalveTheReactanceOfTheShortCircuitLoop()
        {
            CadShell.Run(studio =>
            {
                AcadNet net = AcadNet.NewNet();
                var consumer = new ElConsumer { Pnom = 10, CosPhi = 0.8, Phase = ElPhaseEnum.ABC };
                // CabelNumber 2 runs two cables in parallel.
                var cableRef = new ScsDbCableRef { DbWire = new ElWire { R1 = 7.41, X1 = 0.104 }, CabelNumber = 2 };
                CaeFider input, group;
                ElGroupCable cable = NewPanel(net, consumer, cableRef, out input, out group);
                cable.Cabel = new ElCabelRecord();

                ScsWireCommonModule.NetCalc.CalculateAcadNet(net);

                // Worked: r = 30 + 370.5 / 2 = 215.25, x = 40 + 5.2 / 2 = 42.6 mOhm.
                double r = 30 + 7.41 * 50 / 2, x = 40 + 0.104 * 50 / 2;
                Assert.Equal(400 / (Math.Sqrt(3) * Math.Sqrt(r * r + x * x)), group.CalcResult.KzResult.Ikz_min_3.Ikz, 6);
            });
        }

        /// <summary>
        /// A 3 by 3 grid of 1 m steps in a room 3 m high.
        /// </summary>
        private class LpmArea : ILpmArea, IDotFieldSettings
        {
            public ScsLumRoomData LumRoomData { get; } = new ScsLumRoomData();
            public string LpmAreaDescription => "";
            public double LpmAreaHeight => 3;
            public double WorkSurfaceHeight { get; set; }
            public int NStepX => 3;
            public int NStepY => 3;
            public double StepX => 1;
            public double StepY => 1;
        }

        [Fact]
        public void TheEndsOfAGridsMiddleColumnAreItsBottomAndTopBorderPoints()
        {
            var area = new LpmArea();
            var data = new LpmResultData { Area = area };
            var points = new List<AmplitudePoint>();
            // Points are added column by column, so a point's index is 3x + y.
            for (int x = 0; x < 3; x++)
                for (int y = 0; y < 3; y++)
                {
                    points.Add(new AmplitudePoint(new Point3d(x, y, 0), 100));
                    // Every grid position is marked as inside the area.
                    data.Points[new System.Windows.Point(x, y)] = true;
                }
            data.ResultPoints = points;

            data.FillIzolineContourPoints(area);

            // The border lists are private fields, read by reflection.
            Func<string, object> border = name => typeof(LpmResultData)
                .GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(data);
            // Index 3 is (1, 0), index 5 is (1, 2).
            Assert.Equal(new[] { points[3] }, border("_borderYBotPoints"));
            Assert.Equal(new[] { points[5] }, border("_borderYTopPoints"));
        }

        [Fact]
        public void WithIsolinesDrawnToTheContourTheTopAndBottomRowsStillCrossBetweenTheirPoints()
        {
            var area = new LpmArea();
            var data = new LpmResultData { Area = area, DrawIsolinesToContour = true };
            var points = new List<AmplitudePoint>();
            for (int x = 0; x < 3; x++)
                for (int y = 0; y < 3; y++)
                {
                    // The middle column is 300 and the others 100, so level 200 lies midway
                    // between columns, at x 0.5 and 1.5 in each row.
                    points.Add(new AmplitudePoint(new Point3d(x, y, 0), x == 1 ? 300 : 100));
                    data.Points[new System.Windows.Point(x, y)] = true;
                }
            data.ResultPoints = points;
            data.FillIzolineContourPoints(area);

            List<System.Windows.Point> crossings = data.GetIsoLinePoints(200, area);

            foreach (double x in new[] { 0.5, 1.5 })
                foreach (double y in new[] { 0.0, 2.0 })
                    Assert.Contains(new System.Windows.Point(x, y), crossings);
        }

        [Fact]
        public void ARoomPrototypesLedAndLampNormsBothComeBackFromItsFile()
        {
            // The temporary file is deleted in finally, whether or not the asserts pass.
            string file = Path.GetTempFileName();
            try
            {
                // The two norms differ, so a load that swapped them would fail.
                var prototype = new ElRoomPrototypeRecord { PrototypeName = "Офис", EnvLumLl = 300, EnvLumSd = 200 };
                TableFile.Save(typeof(ElRoomPrototypeRecord), new List<ElRoomPrototypeRecord> { prototype }, file);

                var loaded = (ElRoomPrototypeRecord)TableFile.Open(typeof(ElRoomPrototypeRecord), file)[0];

                Assert.Equal(300, loaded.EnvLumLl);
                Assert.Equal(200, loaded.EnvLumSd);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
