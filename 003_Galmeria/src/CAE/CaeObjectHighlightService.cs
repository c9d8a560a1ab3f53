using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Utils;
using Galmeria.Settings;

namespace Galmeria.CAE
{
  ///<summary>
  ///Сервис для  работы с подсветкой объектов в системе
  ///</summary>
  public class CaeObjectHighlightService:CwComponent
  {
    ///<summary>
    ///Сброс подсветки отмеченных объектов
    ///</summary>
    public void Reset()
    {
      AcadServices.HighlightService.unhightlightAll();
    }

    ///<summary>
    ///Сброс подсветки отмеченных объектов (ожидание ответа пользователя)
    ///</summary>
    public void ResetWithResponse(string responseString)
    {
      // The reset happens only after the user answers the prompt, so the highlights stay visible
      // until then.
      AcadServices
        .HighlightService
        .waitUserResponce(responseString);

      this.Reset();
    }

    #region подсветка без сброса подветки

    ///<summary>
    ///Добавление объекта к задаче (подсвечивает этот объект добавлением к
    ///нужному списку)
    ///</summary>
    public void AddSimpleObject(GlobalId id)
    {
      GlobalId[] objIds = new GlobalId[] { id };
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.MAIN_OBJS);
      // An unset colour setting reads as the default value, so a fixed fallback colour is used
      // instead; this also replaces a configured colour equal to the default.
      if (color == default(CwColor)) color = CwColors.Yellow;
      // Existing highlights are kept, and these objects are added to them.
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(objIds, color);
    }

    ///<summary>
    ///Подсвечивание объекта как основного
    ///</summary>
    public void AddMainObject(GlobalId id)
    {
      // Uses the same colour setting and fallback as AddSimpleObject, so both look the same.
      GlobalId[] objIds = new GlobalId[] { id };
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.MAIN_OBJS);
      if (color == default(CwColor)) color = CwColors.Yellow;
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(objIds, color);
    }

    ///<summary>
    ///Подсвечивание объектов как основных
    ///</summary>
    public void AddMainObjects(List<GlobalId> ids)
    {
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.MAIN_OBJS);
      if (color == default(CwColor)) color = CwColors.Yellow;
      // An empty list is still passed on to the highlight service.
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(ids.ToArray(), color);
    }

    ///<summary>
    ///Подсвечивание объектов как основных
    ///</summary>
    public void AddMainObjects(List<AcadObject> objList)
    {
      // Null entries are skipped, so a list holding only nulls highlights nothing.
      List<GlobalId> ids = new List<GlobalId>();
      foreach (AcadObject obj in objList)
        if (obj != null)
          ids.Add(obj.AcId);

      this.AddMainObjects(ids);
    }

    ///<summary>
    ///Подсвечивание объекта как неправильного
    ///</summary>
    public void AddWrongObject(GlobalId id)
    {
      GlobalId[] objIds = new GlobalId[] { id };
      // Error objects use their own colour setting, falling back to red.
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.RED_ERR_OBJS);
      if (color == default(CwColor)) color = CwColors.Red;
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(objIds, color);
    }

    ///<summary>
    ///Подсвечивание объектов как неправильных
    ///</summary>
    public void AddWrongObjects(List<GlobalId> ids)
    {
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.RED_ERR_OBJS);
      if (color == default(CwColor)) color = CwColors.Red;
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(ids.ToArray(), color);
    }

    ///<summary>
    ///Подсвечивание объектов как неправильных
    ///</summary>
    public void AddWrongObjects(List<AcadObject> objList)
    {
      List<GlobalId> ids = new List<GlobalId>();
      foreach (AcadObject obj in objList)
        if (obj != null)
          ids.Add(obj.AcId);

      this.AddWrongObjects(ids);
    }

    ///<summary>
    ///Подсвечивание объектов как "дружеских" к основным
    ///</summary>
    public void AddFriendObjects(List<GlobalId> ids)
    {
      // Friend objects fall back to yellow-green when no colour is set.
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.FRIEND_OBJS);
      if (color == default(CwColor)) color = CwColors.YellowGreen;
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(ids.ToArray(), color);
    }
    
    ///<summary>
    ///Подсвечивание объекта как "дружеского" к основным
    ///</summary>
    public void AddFriendObject(GlobalId id)
    {
      GlobalId[] objIds = new GlobalId[] { id };
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.FRIEND_OBJS);
      if (color == default(CwColor)) color = CwColors.YellowGreen;
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(objIds, color);
    }

    ///<summary>
    ///Подсвечивание объекта как правильного
    ///</summary>
    public void AddTrueObject(GlobalId id)
    {
      GlobalId[] objIds = new GlobalId[] { id };
      // Correct objects fall back to medium spring green when no colour is set.
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.GREEN_OBJS);
      if (color == default(CwColor)) color = CwColors.MediumSpringGreen;
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(objIds, color);
    }

    ///<summary>
    ///Подсвечивание объектов как правильных
    ///</summary>
    public void AddTrueObjects(List<GlobalId> ids)
    {
      CwColor color = CaeModule.SettingsService.GetColor(ColorTypes.GREEN_OBJS);
      if (color == default(CwColor)) color = CwColors.MediumSpringGreen;
      AcadServices
        .HighlightService
        .hightlightObjectsWithOlds(ids.ToArray(), color);
    }

    ///<summary>
    ///Подсвечивание объектов как правильных
    ///</summary>
    public void AddTrueObjects(List<AcadObject> objList)
    {
      List<GlobalId> ids = new List<GlobalId>();
      foreach (AcadObject obj in objList)
        if (obj != null)
          ids.Add(obj.AcId);

      this.AddTrueObjects(ids);
    }

    ///<summary>
    ///Подсвечивание структуры
    ///</summary>
    public void HightlightStructure(ConnectHighlightInfo hlArg, string message)
    {
      // The message is printed to the console before any highlight changes.
      AcadServices.HighlightService.acadConsolePrint(message);
      this.HightlightStructure(hlArg);
    }
	
    ///<summary>
    ///Подсвечивание структуры
    ///</summary>
    public void HightlightStructure(ConnectHighlightInfo hlArg)
    {
      //сбрасываем подсветку
      this.Reset();

      //подсвечиваем жесткие связи
      if (hlArg.YellowObjects.Count != 0)
        CaeModule.HighlightService.AddMainObjects(hlArg.YellowObjects);

      //подсвечиваем отсутствующие связи
      if (hlArg.GreenObjects.Count != 0)
        CaeModule.HighlightService.AddTrueObjects(hlArg.GreenObjects);

      //подсвечиваем объекты, препятствующие установке соединений
      if (hlArg.RedObjects.Count != 0)
        CaeModule.HighlightService.AddWrongObjects(hlArg.RedObjects);

      //подсвечиваем "дружеские"объекты
      if (hlArg.YellowGreenObjects.Count != 0)
        CaeModule.HighlightService.AddFriendObjects(hlArg.YellowGreenObjects);
    }

    #endregion
  }

}
