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
                // With empty arm sizes and a new mount system, the expected result is null, not an
                // exception.
                Assert.Null(ScsWireCommonModule.CcAutoLinker.GetTriple(sizes, new DbCcMountSystem()));
            });
        }

        [Fact]
        public void ATraceWithoutAChannelGivesNoChannelToItsFitting()
        {
            CadShell.Run(studio =>
            {
                // A new trace has no channel, so there is none to hand to a fitting.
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
                // The note is still produced without a channel (the call returns true), and its
                // text is one dash.
                Assert.True(new ScsTrace().GetNoteData(NoteTypeEnum.ScsPathName, out noteType, out arrow, out text));
                Assert.Equal(new[] { "-" }, text);
            });
        }

        [Fact]
        public void ANewCrossSectionTakesTheChosenTitleAndNotePatterns()
        {
            CadShell.Run(studio =>
            {
                // These options are shared by everything that makes a cross-section. The old
                // patterns are kept and put back in finally, so a failed assert cannot leak the
                // test values into other tests.
                ScsTraceCutOptions options = ScsWireCommonModule.TraceCutSettingService.TraceCutOptions;
                string title = options.TitlePattern, note = options.NotePattern;
                options.TitlePattern = "Сечение";
                options.NotePattern = "Кабели";
                try
                {
                    // The cut is created after the patterns are set, so its options must show the
                    // chosen values.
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
    }
}
