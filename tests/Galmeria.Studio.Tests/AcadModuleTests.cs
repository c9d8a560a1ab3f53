/*
 * Tests of several Studio and CAD pieces, most run inside CadShell.Run: installing a symbol type
 * that holds parts of its own type, the new-net mode, saving and reloading a filter for an element
 * type, copying a point, freeing an equipment entry and walking an edge net. Tests that change
 * shared host state, such as the folder root or the net mode, restore it in a finally block so
 * later tests start from the same state.
 */
using System.Collections.Generic;
using System.IO;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.ComplexElemLib;
using Galmeria.Data;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Tests.Shell;

namespace Galmeria.Studio.Tests
{
    /// <summary>A symbol type whose parts are symbols of its own type.</summary>
    [UgoType(0, Text = "NestedSymbol")]
    public class NestedSymbol
    {
        /// <summary>
        /// The type refers to itself through this collection, which the installation below has to
        /// get through.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.CollectionData)]
        public List<NestedSymbol> Parts { get; set; }
    }

    public class AcadModuleTests
    {
        [Fact]
        public void ASymbolTypeWhosePartsAreOfItsOwnTypeIsInstalled()
        {
            CadShell.Run(studio =>
            {
                var bank = new UgoDataBankComponent();
                bank.InstallUgoAssembly(typeof(NestedSymbol).Assembly);

                // The registered text is the one given in the type's UgoType attribute.
                Assert.Equal("NestedSymbol", bank.GetUgoText(typeof(NestedSymbol)));
            });
        }

        [Fact]
        public void InTheNewNetModeAProjectsCloseLeavesANetForTheNextRequest()
        {
            CadShell.Run(studio =>
            {
                CadShell.WithProject(studio, "NewNet", project => { });
                // The command runs once here and again in finally, so the two runs are expected to
                // cancel out for later tests.
                CadShell.Host.ExecuteCommand("CW_NEW_NET");
                try
                {
                    AcadNet net = AcadNet.NewNet();
                    Assert.NotNull(net);
                    // A second request returns the same net instead of making a new one.
                    Assert.Same(net, AcadNet.NewNet());
                }
                finally
                {
                    CadShell.Host.ExecuteCommand("CW_NEW_NET");
                }
            });
        }

        [Fact]
        public void ASavedFilterOfAnElementTypeWithoutADatabaseRecordIsLoadedAgain()
        {
            CadShell.Run(studio =>
            {
                string root = CadShell.Host.Folders.Root;
                // The filters are saved under a separate folder, and the old root is put back in
                // finally.
                CadShell.Host.Folders.Root = Directory.CreateDirectory(Path.Combine(StudioShell.Folder, "mends002")).FullName;
                try
                {
                    int typeId = ToolwareModule.UgoTypes.GetTypeId(typeof(TestComplex));
                    var service = new DbUgoFilterService();
                    service.GetFilters(typeId).Add(new DbUgoFilter("Угол 90") { TypeId = typeId, FilterStr = "Angle = 90" });
                    // Save followed by Load makes the filter come from storage rather than from
                    // memory.
                    service.Save();

                    service.Load();

                    // Single also proves that loading did not duplicate the filter.
                    DbUgoFilter filter = Assert.Single(service.GetFilters(typeId));
                    Assert.Equal(("Угол 90", "Angle = 90"), (filter.Name, filter.FilterStr));
                }
                finally
                {
                    CadShell.Host.Folders.Root = root;
                }
            });
        }

        [Fact]
        public void CopyToFillsTheOtherPoint()
        {
            var other = new Point3d(0, 0, 0);

            // The coordinates are written into the variable passed by ref.
            new Point3d(1, 2, 3).CopyTo(ref other);

            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, other.ToArray());
        }

        /// <summary>
        /// Records whether OnFree reached it.
        /// </summary>
        private class FreedItem : Galmeria.Studio.Tree.Item
        {
            public bool Freed;

            public override void OnFree()
            {
                Freed = true;
            }
        }

        [Fact]
        public void FreeingAnEquipmentEntryLeavesTheItemsOfItsSet()
        {
            var set = new DbUtilitySet();
            var part = new FreedItem();
            set.Children.Add(part);
            var unit = new DbUtilityUnit { UtilityObject = set };

            // Freeing the unit must leave the items of the set it holds untouched.
            unit.OnFree();

            Assert.False(part.Freed);
        }

        /// <summary>
        /// Exposes Start and clears the node markers first; both constructor arguments are null.
        /// </summary>
        private class EdgeWalk : AcadEdgeNetIterator
        {
            public EdgeWalk() : base(null, null) { }

            public void Run(Node joint)
            {
                Node.resetIterMarkers();
                Start(joint);
            }
        }

        private class MarkedEdge : Edge { }

        /// <summary>
        /// Every edge it creates is a MarkedEdge, so the test can tell where the walk's edges come
        /// from.
        /// </summary>
        private class MarkedEdgeCreator : IEdgeCreator
        {
            public IEdge Create() { return new MarkedEdge(); }
        }

        [Fact]
        public void AnEdgeCreatorSetOnTheIteratorMakesTheEdgesOfTheWalk()
        {
            var a = new AcadJointVirtual();
            var segment = new AcadTraceVirtual();
            // A segment with two joints, so a walk from a has exactly one edge to follow.
            segment.Nodes.Add(a);
            segment.Nodes.Add(new AcadJointVirtual());
            var walk = new EdgeWalk { EdgeCreator = new MarkedEdgeCreator() };

            walk.Run(a);

            // The joint gets one edge, made by the creator set on the iterator.
            Assert.IsType<MarkedEdge>(Assert.Single(a.Edges));
        }
    }
}
