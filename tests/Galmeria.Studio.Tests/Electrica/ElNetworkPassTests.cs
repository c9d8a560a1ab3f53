using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests.Electrica
{
    /// <summary>
    /// 014's network calculation (ElNetCalculator: power, voltage drop, short circuit) over a panel, its groups and
    /// consumers, the voltage-drop pass over a board's input group and the two output groups it feeds, and the group
    /// net's check of the consumers linked to a group, on the CAD stand-in that the plug-in's start (104) runs on.
    /// </summary>
    public class ElNetworkPassTests
    {
        internal static CaeFider NewFider(FiderTypeEnum type)
        {
            var fider = new CaeFider();
            fider.AddChild(new ScsCableOut());
            fider.FiderType = type;
            return fider;
        }

        /// <summary>A group net: the group itself at the root, then one chain of sections per branch (their own drops in %).</summary>
        private static ElGroupNetItem NewGroupNet(CaeFider group, params double[][] branches)
        {
            var root = new ElGroupNetItem { ItemObject = group };
            foreach (double[] branch in branches)
            {
                ElGroupNetItem parent = root;
                foreach (double dU in branch)
                {
                    var section = new ElGroupNetItem { dUthis = dU };
                    parent.Children.Add(section);
                    parent = section;
                }
            }
            group.FiderGroupNet = new ElGroupNet { RootItem = root };
            return root;
        }

        [Fact]
        public void EachOutputGroupGetsTheInputsDropAboveItAndItsFarthestConsumersDropBelow()
        {
            CadShell.Run(studio =>
            {
                CaeFider input = NewFider(FiderTypeEnum.INPUT_FIDER);
                CaeFider lighting = NewFider(FiderTypeEnum.OUTPUT_FIDER);
                CaeFider sockets = NewFider(FiderTypeEnum.OUTPUT_FIDER);
                input.AddChild(lighting);
                input.AddChild(sockets);
                // Lighting: two lamps, each over a 1.2 % cable and then 0.5 % or 0.9 %; sockets: one 0.4 % cable.
                ElGroupNetItem lightingRoot = NewGroupNet(lighting, new[] { 1.2, 0.5 }, new[] { 1.2, 0.9 });
                NewGroupNet(sockets, new[] { 0.4 });

                input.dUup = 1.0;
                new ElShellDeltaUIterator().DoPass(input, null);

                Assert.Equal(1.0, lighting.CalcResult.UpperDeltaU, 6);
                Assert.Equal(1.0 + 1.2 + 0.9, lighting.CalcResult.FiderDeltaU, 6);
                Assert.Equal(1.0 + 1.2 + 0.5, ((ElGroupNetItem)lightingRoot.Children[0].Children[0]).dUup, 6);
                Assert.Equal(1.0, sockets.CalcResult.UpperDeltaU, 6);
                Assert.Equal(1.0 + 0.4, sockets.CalcResult.FiderDeltaU, 6);
                // The input group's drop below is its worst output group's.
                Assert.Equal(1.0, input.CalcResult.UpperDeltaU, 6);
                Assert.Equal(3.1, input.CalcResult.FiderDeltaU, 6);
            });
        }
        /// <summary>The product's settings hand in the cable allowances; the host gives none.</summary>
        private class HostCableLengths : IElCableAddLengthService
        {
            public double GetAddLength(AcadObject RealTrace) { return 0; }
            public double GetCableSafeCoef() { return 0; }
            public double GetCableSafeCoefToSpec() { return 0; }
            public double GetCableRoundCoef() { return 0; }
        }

        private static ElConsumer NewConsumer(uint id, double pnom)
        {
            var consumer = new ElConsumer { Pnom = pnom, CosPhi = 0.8, Phase = ElPhaseEnum.ABC };
            var slave = new ElFiderSlave();
            consumer.AddChild(slave);
            consumer.AcId = Id(id);
            slave.AcId = Id(id + 100);
            return consumer;
        }

        /// <summary>
        /// A panel fed from a system of R 30, X 40 mOhm, its input and one output group, whose net runs a 50 m cable
        /// (7.41 and 0.104 mOhm/m) to two three-phase consumers (cos 0.8).
        /// </summary>
        private static ElGroupCable NewPanelNetwork(AcadNet net, double pFirst, double pSecond, out CaeFider input, out CaeFider group)
        {
            ElGroupCable._cableInfoService = new HostCableLengths();
            var panel = new CaeShell { SystemR = 30, SystemX = 40, SystemR0 = 30, SystemX0 = 40, SystemZnull = 100 };
            input = NewFider(FiderTypeEnum.INPUT_FIDER);
            group = NewFider(FiderTypeEnum.OUTPUT_FIDER);
            panel.AddChild(input);
            panel.AddChild(group);
            // The stand-in has no drawing: the panel and its groups are the net's nodes without drawing ids, so the
            // calculation's saving of them stores nothing; the consumers keep the ids that tell them apart.
            net.AddVirtualNode(panel);
            net.AddVirtualNode(input);
            net.AddVirtualNode(group);
            ElConsumer first = NewConsumer(4, pFirst);
            ElConsumer second = NewConsumer(5, pSecond);
            ((IPort)group).AddSlave(new List<AcadMasterSlaveObject> { first, second });
            // The group's net: built from the group (the stand-in has no traces, so it holds the group alone), then the
            // cable to the two consumers that a trace would give it.
            var groupNet = new ElGroupNet();
            var root = (ElGroupDevice)groupNet.Build(net, group);
            var cable = new ElGroupCable(groupNet)
            {
                ItemObject = new ScsTraceSegment { SegmentLength = 50000 },
                CableRef = new ScsDbCableRef { DbWire = new ElWire { R1 = 7.41, X1 = 0.104 } }
            };
            root.Children.Add(cable);
            cable.Children.Add(new ElGroupDevice(groupNet) { ItemObject = first, IsNetResistance = false });
            cable.Children.Add(new ElGroupDevice(groupNet) { ItemObject = second, IsNetResistance = false });
            group.FiderGroupNet = groupNet;
            return cable;
        }

        [Fact]
        public void ThePanelsNetworkGetsItsPowerWithTheDemandFactorItsCablesDropAndItsShortCircuitCurrents()
        {
            CadShell.Run(studio =>
            {
                AcadNet net = AcadNet.NewNet();
                CaeFider input, group;
                ElGroupCable cable = NewPanelNetwork(net, 10, 6, out input, out group);

                ScsWireCommonModule.NetCalc.CalculateAcadNet(net);

                double sqrt3 = Math.Sqrt(3);
                // The group sums its consumers: 16 kW, Q 16 * 0.75, cos 0.8.
                Assert.Equal(16, group.CalcResult.PcalcNormal, 6);
                Assert.Equal(0.8, group.CalcResult.CosPhiNormal, 6);
                double groupI = 16 * 1000 / (0.8 * VoltageData.ThreePhaseVoltage * sqrt3);
                Assert.Equal(groupI, group.CalcResult.IcalcNormal, 6);
                // The input takes the demand factor of two consumers (0.9): 14.4 kW of the 16 kW installed.
                Assert.Equal(16, input.CalcResult.PinstNormal, 6);
                Assert.Equal(14.4, input.CalcResult.PcalcNormal, 6);
                Assert.Equal(18 * 1000 / (VoltageData.ThreePhaseVoltage * sqrt3), input.CalcResult.IcalcNormal, 6);
                // The cable's drop in % at the group's current: I (R cos + X sin) L sqrt3 / (10 U).
                double dU = groupI * (7.41 * 0.8 + 0.104 * 0.6) * 50 * sqrt3 / (VoltageData.U380 * 10);
                Assert.Equal(dU, cable.dUthis, 6);
                Assert.Equal(dU, group.CalcResult.FiderDeltaU, 6);
                Assert.Equal(dU, input.CalcResult.FiderDeltaU, 6);
                // Short circuit: the largest at the group from the system alone, the least at the cable's far end.
                Assert.Equal(400 / (sqrt3 * 50), group.CalcResult.KzResult.Ikz_max_3.Ikz, 6);
                double r = 30 + 7.41 * 50, x = 40 + 0.104 * 50;
                Assert.Equal(400 / (sqrt3 * Math.Sqrt(r * r + x * x)), group.CalcResult.KzResult.Ikz_min_3.Ikz, 6);
            });
        }

        [Fact]
        public void AnInsulationGapUnder5mmGivesAnArcOf4TimesTheGap()
        {
            CadShell.Run(studio =>
            {
                AcadNet net = AcadNet.NewNet();
                CaeFider input, group;
                ElGroupCable cable = NewPanelNetwork(net, 10, 6, out input, out group);
                cable.WireCable.IsolationThickness = 1;
                // The first consumer's own 1 mOhm puts the weakest fault at it, behind the cable.
                ((ElGroupNetItem)cable.Children[0]).IsNetResistance = true;

                ScsWireCommonModule.NetCalc.CalculateAcadNet(net);

                // The gap is 2 mm, the arc 8 mm, at that fault's current without the arc.
                double r = 30 + 7.41 * 50 + 1, x = 40 + 0.104 * 50;
                double ikz = 400 / (Math.Sqrt(3) * Math.Sqrt(r * r + x * x));
                Assert.Equal(16 * Math.Sqrt(8) / Math.Pow(ikz, 0.85), group.CalcResult.KzResult.Ikz_min_3.Rarc, 6);
            });
        }

        [Fact]
        public void TheDemandFactorDoesNotTakeThePowerBelowTheLargestConsumers()
        {
            CadShell.Run(studio =>
            {
                AcadNet net = AcadNet.NewNet();
                CaeFider input, group;
                NewPanelNetwork(net, 10, 1, out input, out group);

                ScsWireCommonModule.PowerCalculator.CalculatePower(net, new[] { input, group }, new IElSupplyObject[] { input, group });

                // 0.9 * 11 kW would be 9.9 kW, below the 10 kW consumer: the input takes 10 kW at the same cos (S 12.5 kVA).
                Assert.Equal(10, input.CalcResult.PcalcNormal, 6);
                Assert.Equal(12.5 * 1000 / (VoltageData.ThreePhaseVoltage * Math.Sqrt(3)), input.CalcResult.IcalcNormal, 6);
            });
        }
        internal static GlobalId Id(uint low)
        {
            return new GlobalId { handle = new HandleId { low = low }, paperId = 1 };
        }

        [Fact]
        public void AConsumerLinkedToAGroupButNotReachedByItsCablesIsReportedByTheGroupsCheck()
        {
            CadShell.Run(studio =>
            {
                AcadNet net = AcadNet.NewNet();
                CaeFider group = NewFider(FiderTypeEnum.OUTPUT_FIDER);
                var board = new AcadNode();
                board.AddChild(group);
                // A consumer: a node that takes supply through its feeder slave, linked to the group.
                var consumer = new AcadNode();
                var slave = new ElFiderSlave();
                consumer.AddChild(slave);
                // The ids the drawing gives them (the objects stay in memory: the stand-in draws nothing).
                board.AcId = Id(1);
                group.AcId = Id(2);
                consumer.AcId = Id(3);
                slave.AcId = Id(4);
                ((IPort)group).AddSlave(new System.Collections.Generic.List<AcadMasterSlaveObject> { consumer });

                var groupNet = new ElGroupNet();
                groupNet.Build(net, group);

                Assert.Equal(FiderConnState.FALSE_CONN, groupNet.GroupConnState);
                Assert.Equal(new[] { consumer }, groupNet.ErrorObjects);
            });
        }
    }
}
