using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.Electrica;
using Galmeria.Studio;

namespace Galmeria.ObjectLib.WireCommon
{
  /// <summary>
  /// Registers trace context-menu commands. Nothing happens for an empty canal list, a null first
  /// canal, or a plain ScsCanal.
  /// </summary>
  public static class ElGroomingAppendMenu
  {
    public static AcadMnuCommandDelegate GroomingFunction;

    public static void AppendMnuCommands(ITraceObject traceObj)
    {
      List<ICanalObject> canalList = traceObj.CanalList;
      if(canalList.Count == 0)
        return;

      var canalObj = canalList[0];
      if (canalObj == null)
        return;
      System.Type type = canalObj.GetType();
      // The exact type is compared, so subclasses of ScsCanal still go on.
      if (type == typeof (ScsCanal))
        return;

      IAcadCommandRegisterService commandsService = ToolwareModule.AcadServices.Commands;
      if (CaeApplication.ApplicationType == ApplicationTypeEnum.Engineer_Schemas_Gener)
      {
        ///Контекстное меню для объекта "Трасса". Регистрация комманды.
        commandsService.objCMenu_AddMenuItem("GROOMING", "Раскладка кабеля", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);

        ///Контекстное меню для объекта "Трасса". Обработчики комманды.
        if(!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, "GROOMING"))
          ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("GROOMING", GroomingFunction));
      }

      //Используется для организации канала отвода кабелей.
      if (!(traceObj is ScsTrace))
		    return;
      //Если это контекстное меню водосточного канала.
      if (type != typeof (ScsGutterCanal))
        return;

      //Контекстное меню для объекта "Трасса". Регистрация комманды.
      commandsService.objCMenu_AddMenuItem("МАКЕ_TRACE_CUT", "Установить выноску сечения", ToolwareModule.ObjContextMenuProvider.GetNewCmdIndex(), false);

      //Контекстное меню для объекта "Трасса". Обработчики комманды.
      if (!ToolwareModule.MnuCommandHandler.isCommandHanlder(WiseObjectType.WO_UNKNOWN, "МАКЕ_TRACE_CUT"))
        ToolwareModule.MnuCommandHandler.registerMnuCommand(new AcadMnuCommand("МАКЕ_TRACE_CUT", ScsWireCommonModule.TraceCutService.OnMakeTraceCut));
    }
  }
}
