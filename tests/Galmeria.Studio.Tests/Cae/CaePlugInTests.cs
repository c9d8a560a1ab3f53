using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Studio.Tests.Cad;
using Xunit;

namespace Galmeria.Studio.Tests.Cae
{
    /// <summary>
    /// The CAE plug-in (003) and the complex elements (010) as the plug-in's start (104) attaches them on the CAD stand-in.
    /// </summary>
    public class CaePlugInTests
    {
        /// <summary>Runs the command by name and closes the first dialog it opens; returns that dialog's type.</summary>
        private static Type RunClosingDialog(string command)
        {
            Type opened = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog == null)
                        return;
                    opened = dialog.GetType();
                    dialog.Close();
                };
                timer.Start();
                CadShell.Host.ExecuteCommand(command);
            }
            return opened;
        }

        [Fact]
        public void TheCaeAndElementCommandsAreRegisteredAndRunByName()
        {
            CadShell.Run(studio =>
            {
                var names = CadShell.Host.CommandTable.Registered.Select(c => c.CmdName).ToList();
                Assert.Contains("CAE_TABLE_STRUCT_EDITOR", names);
                Assert.Contains("CW_NOTE_CONFIG", names);
                Assert.Contains("CW_SHOW_HIDDEN_OBJ", names);
                Assert.Contains("CW_GEN3DTRACE", names);

                bool shown = CaeModule.SelectionPropPageService.ShowHiddenObjects;
                CadShell.Host.ExecuteCommand("CW_SHOW_HIDDEN_OBJ");
                Assert.Equal(!shown, CaeModule.SelectionPropPageService.ShowHiddenObjects);
                CadShell.Host.ExecuteCommand("CW_SHOW_HIDDEN_OBJ");
                Assert.Equal(shown, CaeModule.SelectionPropPageService.ShowHiddenObjects);

                Assert.Equal(typeof(CaeTablesEditorForm), RunClosingDialog("CAE_TABLE_STRUCT_EDITOR"));
            });
        }

        [Fact]
        public void TheGeneralReactorAnswersAMovedAndAnErasedObject()
        {
            CadShell.Run(studio =>
            {
                Assert.Contains(CaeModule.GeneralEventReactor, CadShell.Host.Reactors.Reactors);
                IEventReactor host = CadShell.Host.Reactors;
                var id = new GlobalId { handle = new HandleId { low = 21 }, paperId = 1 };

                Assert.Equal(ErrCode.sOK, host.objectMoved(new[] { id }));
                Assert.Equal(ErrCode.sOK, host.woErased(new[] { id }, new[] { true }));
            });
        }

        [Fact]
        public void TheOnePlaneCheckReportsARoomThatDoesNotLieInOnePlane()
        {
            CadShell.Run(studio =>
            {
                var flat = new AcadContour();
                flat.CurvePnts.AddRange(new[] { new Point3d(0, 0, 3), new Point3d(10, 0, 3), new Point3d(10, 10, 3) });
                var sloped = new AcadContour();
                sloped.CurvePnts.AddRange(new[] { new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(10, 10, 5) });
                AcadNet net = AcadNet.NewNet();
                net.AddVirtualNode(flat);
                net.AddVirtualNode(sloped);
                var check = new CaeOnePlaneCheck { IsChecked = true };

                CaeModule.CheckService.DoCheckSilent(net, new List<CaeBaseCheck> { check });

                CaeCheckErrorObj error = Assert.Single(check.ErrorList);
                Assert.Same(sloped, Assert.Single(error.ErrorObject));
                Assert.StartsWith("Помещение", error.ErrorMsg);
                Assert.Equal(1, check.CountSuccObject);
            });
        }
    }
}
