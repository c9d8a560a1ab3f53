/*
 * Registers the CAE module's AutoCAD commands when the component is activated and removes a group
 * of them on deactivation. registerCommands binds three context-menu commands, whose handlers
 * receive the selected object ids. It also binds a set of named commands in several toolbar
 * groups, each to one private handler. Most handlers forward to a service on CaeModule, toggle a
 * shared flag, or open a diagnostic or help window. Several wrap the call in a try/catch that logs
 * the exception instead of letting it propagate.
 */
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.ModuleBase;
using static GalvaRio.Utils;

namespace Galmeria.CAE
{
    public class CaeModuleCommands : CwComponent
    {
        // активация компонента
        public override int activate()
        {
            // registerCommands returns nothing, so 1 is returned whatever registration did.
            registerCommands();

            return 1;
        }

        // деактивация компонента
        public override int deactivate()
        {
            unregisterCommands();

            return 1;
        }

        // регистрация команд AutoCAD-а
        private void registerCommands()
        {
            // Only the regular commands go through this service; the MNU commands below go through
            // MnuCommandHandler.
            var commands = AcadServices.Commands;

            // MNU-команды
            MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("CW_TABLE_EDIT", OnEditTable));
            // MNU handlers receive the object type, command name and selected ids; each handler
            // here acts only when exactly one object is selected.
            MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("CW_ADD_VERTEX_TO_COUNTOR", AddVertexToCountour));
            MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("CW_REM_VERTEX_TO_COUNTOR",
                                                                    RemVertexToCountour));

            // регистрация обычных команд
            commands.registerCommand("CW_CAE_TOOLBAR_CMDS", "CAE_TABLE_STRUCT_EDITOR", OnTableStructEditor,
                                     AcadCommandTypeEnum.CMD_MODAL);
            // Each call names a group, a command and a handler; unregisterCommands removes
            // commands by group name.
            commands.registerCommand("CW_CAE_TOOLBAR_CMDS", "CAE_SINGLE_SELECT_PROPPAGE", OnSingleSelectPP,
                                     AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_CAE_TOOLBAR_CMDS", "CAE_MULTY_SELECT_PROPPAGE", OnMultySelectPP,
                                     AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_CAE_TOOLBAR_CMDS", "CAE_SELECT_SET_PROPPAGE", OnSelectSetPP,
                                     AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_CAE_TOOLBAR_CMDS", "CW_USED_MEM", UsedMemory,
                                                        AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_CAE_TOOLBAR_CMDS", "CW_START_PERF_MEASURE", StartPerfomanceMeasure,
                                                                   AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_CAE_TOOLBAR_CMDS", "CW_STARTUP_PERFOMANCE", ShowStartUpPerfomance,
                                                                   AcadCommandTypeEnum.CMD_MODAL);
            // The commands from here on sit in groups other than CW_CAE_TOOLBAR_CMDS, which
            // unregisterCommands does not touch.
            commands.registerCommand("CW_TOOLBAR_CMDS", "CW_NOTE_CONFIG", NoteConfig,
                                                                   AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_TOOLBAR_CMDS", "CW_SHOW_AUTODB_FIELD_EDITOR", ShowTableView,
                                                                   AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_TOOLBAR_CMDS", "CW_SHOW_STAMP_DATA", ShowStampData,
                                                                   AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_TOOLBAR_CMDS", "CW_REMOVE_NOTES", RemoveNotes,
                                                                   AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CW_TOOLBAR_CMDS", "CW_SHOW_HIDDEN_OBJ", ShowHiddenObj,
                                                                   AcadCommandTypeEnum.CMD_MODAL);      
            commands.registerCommand("CWP_OPS_TOOLBAR_CMDS", "CW_SHOW_HELP", ShowHelp,
                                                               AcadCommandTypeEnum.CMD_MODAL);
            // UnitTest, the auto tests, the diagnostics switches and CW_NEW_NET are registered as
            // CMD_SESSION; all the others are CMD_MODAL.
            commands.registerCommand("CWP_TOOLBAR_CMDS", "CW_UNITTEST", UnitTest,
                                                               AcadCommandTypeEnum.CMD_SESSION);
            commands.registerCommand("CW_TOOLBAR_CMDS", "CW_AUTO_TEST", OnStartUpTests,
                                                                   AcadCommandTypeEnum.CMD_SESSION);

            commands.registerCommand("CWP_TOOLBAR_CMDS", "CW_DIAGNOSTICS", Diagnostics,
                                                               AcadCommandTypeEnum.CMD_SESSION);
            commands.registerCommand("CWP_TOOLBAR_CMDS", "CW_DIAGNOSTICS_GC_ON", DiagnosticsGcOn,
                                                               AcadCommandTypeEnum.CMD_SESSION);
            commands.registerCommand("CWP_TOOLBAR_CMDS", "CW_DIAGNOSTICS_GC_OFF", DiagnosticsGcOff,
                                                               AcadCommandTypeEnum.CMD_SESSION);
            commands.registerCommand("CWP_TOOLBAR_CMDS", "CW_ALLOC_MEM_TEST", MemAlloc,
                                                                AcadCommandTypeEnum.CMD_MODAL);
            commands.registerCommand("CWP_TOOLBAR_CMDS", "CW_NEW_NET", ChangeNewNet,
                                                                   AcadCommandTypeEnum.CMD_SESSION);
        }

        /// <summary>
        /// Runs the allocator's memory warning test; unlike its neighbours in CWP_TOOLBAR_CMDS, it
        /// is registered as modal.
        /// </summary>
        private void MemAlloc()
        {
            var mem = new Galmeria.Utils.CwMemAllocator();
            mem.TestMemoryWarning();
        }

        private void DiagnosticsGcOff()
        {
            // Both GC switches set the same static GcCollect flag on
            // Galmeria.Utils.DiagnosticsService, while the diagnostics window is shown through
            // GalvaRio.Utils.DiagnosticsService.
            Galmeria.Utils.DiagnosticsService.GcCollect = false;
        }

        private void DiagnosticsGcOn()
        {
            Galmeria.Utils.DiagnosticsService.GcCollect = true;
        }

        private void Diagnostics()
        {
            GalvaRio.Utils.DiagnosticsService.Show();
        }

        private void ChangeNewNet()
        {
            AcadNet.ChangeNewNet();
        }

        private void UnitTest()
        {
            GalvaRio.Utils.UnitTest.Run(false);
        }

        private void OnStartUpTests()
        {
            CaeModule.AutoRunTestService.StartUpTests();
        }

        private void ShowHelp()
        {
            // Help files are looked up in a help folder under the application base directory.
            string basePath = System.AppDomain.CurrentDomain.BaseDirectory;
            if (string.IsNullOrEmpty(basePath))
            {
                return;
            }
            string helpFile = string.Empty;
            // Each application type maps to its own help file, e.g. Electrica with base directory
            // D:\App gives D:\App\help\NELS.chm.
            switch (CaeApplication.ApplicationType)
            {
                case Studio.ApplicationTypeEnum.Electrica:
                    helpFile = "NELS.chm";
                    break;
                case Studio.ApplicationTypeEnum.SCS:
                    helpFile = "NSCS.chm";
                    break;
                case Studio.ApplicationTypeEnum.OPS:
                    helpFile = "NOPS.chm";
                    break;
                case Studio.ApplicationTypeEnum.WaterSupply:
                    helpFile = "NWS.chm";
                    break;
                case Studio.ApplicationTypeEnum.Heating:
                    helpFile = "NHT.chm";
                    break;
                case Studio.ApplicationTypeEnum.UUT:
                    helpFile = "NUUT.chm";
                    break;
                case Studio.ApplicationTypeEnum.Native:
                    helpFile = "help.chm";
                    break;
            }
            // A type with no mapped file leaves helpFile empty, and the command does nothing.
            if (string.IsNullOrWhiteSpace(helpFile))
            {
                return;
            }
            string path = System.IO.Path.Combine(basePath, "help", helpFile);
            // Only a missing file is reported, and the message shows the full path that was tried.
            if (!System.IO.File.Exists(path))
            {
                string message = "Не найден файл '"+path+"'";
                MessageBox.Show(message, "Ошибка", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Error);
                return;
            }
            Studio.Commands.HelpPresenter.ShowHelp(path);
        }

        private void ShowHiddenObj()
        {
            // Each call flips the flag, so running the command twice restores the earlier state.
            CaeModule.SelectionPropPageService.ShowHiddenObjects = !CaeModule.SelectionPropPageService.ShowHiddenObjects;
        }

        private void RemoveNotes()
        {
            CaeModule.NoteService.RemoveNotes();
        }

        private void ShowStampData()
        {
            // Toggles the stamp display flag the same way ShowHiddenObj toggles hidden objects.
            CaeProject.ShowStampPropStat = !CaeProject.ShowStampPropStat;
        }

        private void ShowTableView()
        {
            CaeModule.TableViewService.ShowWizard();
        }

        private void NoteConfig()
        {
            // Exceptions from the configuration window are logged and swallowed here rather than
            // propagated.
            try
            {
                CaeModule.NoteService.ShowConfig();
            }
            catch (System.Exception e)
            {
                Studio.Utils.ExceptionLogger.Log(e);
            }
        }

        private void StartPerfomanceMeasure()
        {
            Studio.Utils.PerfomanceMeasurement.SwitchPerfomanceMeasurement();
        }

        /// <summary>
        /// Public, unlike the other handlers; it only shows the startup measurement message.
        /// </summary>
        public void ShowStartUpPerfomance()
        {
            Studio.Core.Startup.Measurement.ShowStartUpPerfomanceMessage();
        }


        // отмена регистрации команд AutoCAD-а
        private void unregisterCommands() 
        {
            // Removes only the CW_CAE_TOOLBAR_CMDS group; commands in the other groups and the MNU
            // commands are not touched here.
            AcadServices.Commands.unregisterGroup("CW_CAE_TOOLBAR_CMDS");
        }

        // редактирование объекта ввода
        private void OnTableStructEditor()
        {
            try
            {
                // Errors from the table editor are logged and swallowed, as in the property page
                // handlers below.
                CaeModule.TableEditor.ShowTablesEditor();
            }
            catch (System.Exception e)
            {
                Studio.Utils.ExceptionLogger.Log(e);
            }
        }

        // команда редактирования ТаблицаЭлементов в режиме табличного редактирования
        private void OnEditTable(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            // Zero or several selected objects are ignored without a message.
            if (objIds.Length != 1)
                return;

            CaeModule.TableEditor.EditTable(objIds[0]);
        }

        private void AddVertexToCountour(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            // Same single-selection rule as OnEditTable.
            if (objIds.Length != 1)
                return;
            CaeModule.ContourService.AddVertexToContour(objIds[0]);
        }

        private void RemVertexToCountour(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            if (objIds.Length != 1)
                return;
            CaeModule.ContourService.RemVertexFromContour(objIds[0]);
        }

        // редактирование объекта ввода
        private void OnSingleSelectPP()
        {
            try
            {
                CaeModule.PropGrid.ShowSingleSelectObject();
            }
            catch (System.Exception e)
            {
                Studio.Utils.ExceptionLogger.Log(e);
            }
        }

        // редактирование объекта ввода
        private void OnMultySelectPP()
        {
            try
            {
                CaeModule.PropGrid.ShowMultySelectObject();
            }
            catch (System.Exception e)
            {
                Studio.Utils.ExceptionLogger.Log(e);
            }
        }

        // выбор объектов из проекта
        private void OnSelectSetPP()
        {
            // Without an open project the selection wizard is not shown.
            if (CaeApplication.CurProject == null)
            {
                return;
            }

            try
            {
                CaeModule.SelectionPropPageService.ShowWizard();
            }
            catch (System.Exception e)
            {
                Studio.Utils.ExceptionLogger.Log(e);
            }
        }

        // используемая память
        private void UsedMemory()
        {
            // GetTotalMemory(true) also forces a collection before measuring; the value covers the
            // managed heap only.
            System.GC.Collect();
            long usedMem = System.GC.GetTotalMemory(true);

            MessageBox.Show("Used managed memory: " + Studio.Utils.Format.FormatMemory(usedMem));
        }
    }
}
