/*
 * Five cases on the cabling objects, each run on the shell's UI thread. Three check the empty
 * cases: a mount system without fittings has no tee, a trace without a channel gives none, and
 * that trace's path note is a dash. One checks that a new cross-section copies the shared title
 * and note patterns. The last checks that routing a port twice leaves its cable only on the trace
 * of the second route.
 */
using Galmeria.Acad;
using Galmeria.SCS;
using Galmeria.Studio.Tests.Cad;

namespace Galmeria.Studio.Tests
{
    /// <summary>
    /// The cabling objects of 014 on the CAD stand-in that the plug-in's
    /// start (104) runs on.
    /// </summary>
    public class ScsCablingObjectsTests
    {
        [Fact]
        public void AMountSystemWithoutFittingsHasNoTee()
        {
            CadShell.Run(studio =>
            {
                var sizes = new FittingArmSizes();
                // Both the arm sizes and the mount system are left at their defaults.
                Assert.Null(ScsWireCommonModule.CcAutoLinker.GetTriple(sizes, new DbCcMountSystem()));
            });
        }

        [Fact]
        public void ATraceWithoutAChannelGivesNoChannelToItsFitting()
        {
            CadShell.Run(studio =>
            {
                // The trace's ContentList is empty, so there is no canal to return.
                Assert.Null(ScsCanalAutoLink.GetTraceCanal(new ScsTrace()));
            });
        }

        [Fact]
        public void ThePathNoteOfATraceWithoutAChannelIsADash()
        {
            CadShell.Run(studio =>
            {
                CadNoteTypeList noteType;
                AcadNoteLineArrow arrow;
                string[] text;
                // GetNoteData still reports success and gives a single line holding "-".
                Assert.True(new ScsTrace().GetNoteData(NoteTypeEnum.ScsPathName, out noteType, out arrow, out text));
                Assert.Equal(new[] { "-" }, text);
            });
        }

        [Fact]
        public void ANewCrossSectionTakesTheChosenTitleAndNotePatterns()
        {
            CadShell.Run(studio =>
            {
                ScsTraceCutOptions options = ScsWireCommonModule.TraceCutSettingService.TraceCutOptions;
                // The options are shared module state, so they are saved here and restored in
                // finally, even when an assertion fails.
                string title = options.TitlePattern, note = options.NotePattern;
                options.TitlePattern = "Сечение";
                options.NotePattern = "Кабели";
                try
                {
                    ScsTraceCutOptions cut = new ScsTraceCut().CutOptions;
                    Assert.Equal("Сечение", cut.TitlePattern);
                    Assert.Equal("Кабели", cut.NotePattern);
                }
                finally
                {
                    options.TitlePattern = title;
                    options.NotePattern = note;
                }
            });
        }

        [Fact]
        public void AControlPortRoutedAgainKeepsItsCableOnlyOnTheTracesOfItsLastRoute()
        {
            CadShell.Run(studio =>
            {
                var port = new ElControlPort();
                var traces = new[] { new ScsTrace(), new ScsTrace() };
                // AutoRouteWay is a non-public instance method reached by reflection. If it cannot
                // be found, route is null and Invoke throws.
                var route = typeof(ScsControlCableMaster).GetMethod("AutoRouteWay", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                foreach (ScsTrace trace in traces)
                {
                    var way = new Galmeria.Common.Nets.DijkstraShotestWay();
                    // Each way has one bridge, whose segment points at one of the two traces. The
                    // same port is routed first over trace 0 and then over trace 1.
                    way.bridges.Add(new Galmeria.Common.Nets.DijkstraTraceBridge { segment = new ScsTraceSegment { RealTrace = trace } });
                    route.Invoke(ScsWireCommonModule.ControlCableMaster, new object[] { port, way });
                }
                Assert.Empty(traces[0].RouteCables);
                Assert.Single(traces[1].RouteCables);
            });
        }
    }
}
