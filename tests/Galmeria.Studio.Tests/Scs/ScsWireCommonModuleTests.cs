using System.IO;
using System.Linq;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS;
using Galmeria.Studio.Bootstrap;
using Galmeria.Studio.Tests.Cad;
using Galmeria.Studio.Tests.Shell;
using WsAcadWrapper;
using Xunit;

namespace Galmeria.Studio.Tests.Scs
{
    /// <summary>
    /// The ScsWireCommon plug-in layer (014) as the plug-in's start (104) attaches it on the CAD stand-in.
    /// </summary>
    public class ScsWireCommonModuleTests
    {
        [Fact]
        public void TheModuleIsAttachedAndItsServicesStart()
        {
            CadShell.Run(studio =>
            {
                Assert.Contains(CadPlugIn.Platform.Modules, m => m is ScsWireCommonModule);

                // CadLayerService.activate registers the layers of the rooms, fittings and callouts.
                var roomLayer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsRoomContour).Name);
                Assert.NotNull(roomLayer);
                Assert.Equal("CW_ROOM_CONTOUR_LAYER", roomLayer.LayerName);
                Assert.Equal("CW_FITTING_LAYER", CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsFitting).Name).LayerName);

                // ScsTraceCutService.activate points the cross-section callout at its block.
                Assert.Equal("SECTION_NOTE", ScsTraceCutNote.BlockName);
                Assert.Equal("note_ugo.dwg", Path.GetFileName(ScsTraceCutNote.BlockFileName));

                // ScsCableGroomingService.activate gives the trace's "Раскладка кабеля" item its handler, the grooming wizard.
                Assert.NotNull(ElGroomingAppendMenu.GroomingFunction);
                Assert.NotNull(ScsWireCommonModule.CanalFilerService);
                Assert.NotNull(ScsWireCommonModule.TbAutoLinker);
            });
        }
        [Fact]
        public void TheCrossSectionCalloutItemOfATrayTraceRunsThroughTheMenuHandler()
        {
            CadShell.Run(studio =>
            {
                var host = CadShell.Host.CommandTable;
                IAcadCommandRegisterService commands = host;

                // A trace laid in a cable channel gets no cross-section callout; one in a tray does.
                var channelTrace = new ScsTrace();
                channelTrace.ContentList.Add(new ScsCabelCanal());
                commands.objCMenu_Clear();
                ElGroomingAppendMenu.AppendMnuCommands(channelTrace);
                Assert.DoesNotContain(host.ContextMenu, i => i.Command == "МАКЕ_TRACE_CUT");

                var trayTrace = new ScsTrace();
                trayTrace.ContentList.Add(new ScsGutterCanal());
                commands.objCMenu_Clear();
                ElGroomingAppendMenu.AppendMnuCommands(trayTrace);
                CadMenuItem item = Assert.Single(host.ContextMenu, i => i.Command == "МАКЕ_TRACE_CUT");
                Assert.Equal("Установить выноску сечения", item.Text);

                // The host runs the picked item through the plug-in's handler; outside the model space the
                // callout service refuses with its message.
                int shown = StudioShell.Messages.Texts.Count;
                host.ModelSpace = false;
                try
                {
                    Assert.True(CadShell.Host.MenuHandlers.RunContextCommand(WiseObjectType.WO_UNKNOWN, "МАКЕ_TRACE_CUT", trayTrace.AcId));
                }
                finally
                {
                    host.ModelSpace = true;
                }
                Assert.Equal(shown + 1, StudioShell.Messages.Texts.Count);
                Assert.Equal("Создание объектов возможно только в пространстве модели", StudioShell.Messages.Texts.Last());
                // The shell's tests expect a session without messages.
                StudioShell.Messages.Texts.RemoveAt(shown);
            });
        }
    }
}
