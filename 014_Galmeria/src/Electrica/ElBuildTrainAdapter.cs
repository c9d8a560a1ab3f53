/*
 * Adds power-train commands to an object's context menu, but only for objects that implement
 * ITrainSupport. Each call opens with a separator and adds the build command. It adds the show and
 * remove commands only when BuildTrainSrv finds a head outlet for the object, then closes with a
 * separator. A command name gets its handler registered with MnuCommandHandler only the first time
 * it is seen, bound to the delegate held in the matching static field at that moment. The fields
 * must therefore be assigned before the first menu is built.
 */
using Galmeria.Acad;
using Galmeria.Platform;
using Galmeria.SCS;

namespace Galmeria.Electrica
{
    /// <summary>
    /// класс-прокладка для анализа поведения шлейфов питания
    /// </summary>
    public class ElBuildTrainAdapter
    {
        /// <summary>
        /// The delegate instance is handed to AcadMnuCommand at registration, so assigning a new
        /// delegate here after the first registration does not change the handler already
        /// registered.
        /// </summary>
        public static AcadMnuCommandDelegate TrainBuilder;
        public static AcadMnuCommandDelegate ShowTrain;
        public static AcadMnuCommandDelegate RemoveTrain;
        public static void AppendMnuCommands(AcadObject obj)
        {
            // Objects without train support get nothing, not even the separators.
            if (!(obj is ITrainSupport))
            {
                return;
            }
            IAcadCommandRegisterService cmdService = ToolwareModule.AcadServices.Commands;
            cmdService.objCMenu_AddSeparator();

            // Each menu item takes a fresh index from GetNewCmdIndex, so the index differs every
            // time the menu is built.
            cmdService.objCMenu_AddMenuItem("EL_TRAIN_CM_CMD", "Сформировать шлейф электропитания", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);
            // This check stops a second handler being registered each time the menu is opened
            // again.
            if (!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, "EL_TRAIN_CM_CMD", null))
            {
                ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("EL_TRAIN_CM_CMD", TrainBuilder));
            }
            // Show and remove only make sense once a train exists, which is judged by whether a
            // head outlet can be found.
            if (IsTrainInDevice(obj))
            {
                cmdService.objCMenu_AddMenuItem("EL_SHOW_TRAIN_CM_CMD", "Показать шлейф электропитания", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);
                if (!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, "EL_SHOW_TRAIN_CM_CMD", null))
                {
                    ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("EL_SHOW_TRAIN_CM_CMD", ShowTrain));
                }
                cmdService.objCMenu_AddMenuItem("EL_REMOVE_TRAIN_CM_CMD", "Расформировать шлейф электропитания", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);
                if (!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, "EL_REMOVE_TRAIN_CM_CMD", null))
                {
                    ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("EL_REMOVE_TRAIN_CM_CMD", RemoveTrain));
                }
            }
            cmdService.objCMenu_AddSeparator();

        }

        private static bool IsTrainInDevice(AcadObject obj)
        {
            // The object counts as holding a train exactly when HeadOut returns a non-null value.
            var headOut = ScsWireCommonModule.BuildTrainSrv.HeadOut(obj);
            if (headOut == null)
            {
                return false;
            }
            return true;
        }
    }
}
