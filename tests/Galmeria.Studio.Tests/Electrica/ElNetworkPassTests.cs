using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests.Electrica
{
    /// <summary>
    /// The voltage-drop and short-circuit passes of 014's network calculation (the steps ElNetCalculator runs through
    /// ElDeltaUCalculator and ElKzCalculator) over a board's input group and the two output groups it feeds, each with its
    /// group net, and the group net's check of the consumers linked to a group, on the CAD stand-in that the plug-in's
    /// start (104) runs on.
    /// </summary>
    public class ElNetworkPassTests
    {
        private static CaeFider NewFider(FiderTypeEnum type)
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
        [Fact]
        public void EachOutputGroupsShortCircuitCurrentComesFromTheResistanceAboveItsInput()
        {
            CadShell.Run(studio =>
            {
                CaeFider input = NewFider(FiderTypeEnum.INPUT_FIDER);
                CaeFider lighting = NewFider(FiderTypeEnum.OUTPUT_FIDER);
                CaeFider sockets = NewFider(FiderTypeEnum.OUTPUT_FIDER);
                input.AddChild(lighting);
                input.AddChild(sockets);
                NewGroupNet(lighting);
                NewGroupNet(sockets);
                // The supply above the board: R 0.03, X 0.04 (|Z| 0.05 ohm).
                input.KzResistUp.Rkz_up = 0.03;
                input.KzResistUp.Xkz_up = 0.04;

                new ElShellKzIterator(new ElKzParameters { IsCalcMinMode = false }).DoPass(input, null);

                // Three-phase: 400 V / (sqrt(3) * 0.05 ohm).
                double expected = 400 / (System.Math.Sqrt(3) * 0.05);
                Assert.Equal(expected, lighting.CalcResult.KzResult.Ikz_max_3.Ikz, 6);
                Assert.Equal(expected, sockets.CalcResult.KzResult.Ikz_max_3.Ikz, 6);
                Assert.Equal(0.03, sockets.KzResistUp.Rkz_up, 9);
                Assert.Equal(3, lighting.CalcResult.KzResult.PhaseCount);
            });
        }
        private static GlobalId Id(uint low)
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
