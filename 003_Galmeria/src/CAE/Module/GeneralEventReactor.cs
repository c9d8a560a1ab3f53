using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Utils;
using Galmeria.Controls.UI;

namespace Galmeria.CAE.Module
{
  /// <summary>
  /// Реактор событий на объекты базы
  /// </summary>
  public class GeneralEventReactor : CwComponent, IEventReactor
  {
    #region IEventReactor Members

    protected static bool AlreadyAdded = false;

    public override int initialize()
    {
      // AlreadyAdded is shared by all instances and is never set here, so each instance that
      // initializes registers itself.
      if (!AlreadyAdded)
        ToolwareModule.AcadServices.Events.AddReactor(this);

      return base.initialize();
    }

    /// <summary>
    /// Объекты сдвинуты
    /// </summary>
    /// <param name="objIds">коллекция id объектов</param>
    /// <returns>результат работы</returns>
    public ErrCode objectMoved(GlobalId[] objIds)
    {
      return ErrCode.sOK;
    }

    public virtual ErrCode woCopied(GlobalId[] objIds)
    {
      return ErrCode.sOK;
    }

    /// <summary>
    /// Объекты удалены
    /// </summary>
    /// <param name="objIds">коллекция id объектов</param>
    /// <param name="eraseFlags">флаги</param>
    /// <returns>результат работы</returns>
    public ErrCode woErased(GlobalId[] objIds, bool[] eraseFlags)
    {
      return ErrCode.sOK;
    }

    /// <summary>
    ///  Можно ли порезать кабель?
    /// </summary>
    /// <param name="lnId">кабель</param>
    public bool canLineSplit(GlobalId lnId)
    {
      // Lines may always be split and segments always united; the related notifications only
      // report success.
      return true;
    }

    /// <summary>
    /// Кабель резанули
    /// </summary>
    /// <param name="fPart">первая порезанная часть</param>
    /// <param name="sPart">вторая порезанная часть</param>
    /// <param name="oldId">id кабеля</param>
    /// <returns>результат работы</returns>
    public ErrCode lineSplited(GlobalId fPart, GlobalId sPart, GlobalId oldId)
    {
      return ErrCode.sOK;
    }

    /// <summary>
    /// можно ли объединить сегменты линий
    /// </summary>
    /// <param name="fLnId">линия</param>
    /// <param name="sLnId">линия</param>
    /// <param name="fCpInd">индекс для точки стыка кабелей</param>
    /// <param name="sCpInd">индекс для точки стыка кабелей</param>
    /// <returns>можно ли объединить</returns>
    public bool canUnite(GlobalId fLnId, GlobalId sLnId, int fCpInd, int sCpInd)
    {
      return true;
    }

    /// <summary>
    /// объединение сегментов линии
    /// </summary>
    /// <param name="newId">объединенная линия</param>
    /// <param name="fLnId">первая линия</param>
    /// <param name="sLnId">вторая линия</param>
    /// <returns>результат объединения</returns>
    public ErrCode lineUnited(
      GlobalId newId,
      GlobalId fLnId,
      GlobalId sLnId)
    {
      return ErrCode.sOK;
    }

    public virtual bool shouldRotateUgo(GlobalId ObjId)
    {
      // A fresh net is opened on every call to read the object being inserted.
      AcadNet net = AcadNet.NewNet();
      AcadObject firstUgo = net.OpenObject(ObjId);

      // Objects implementing INotRatatableDuringIndert are never rotated on insertion; everything
      // else, including an id that opens to null, is allowed to rotate.
      if (firstUgo is INotRatatableDuringIndert)
        return false;

      return true;
    }

    public ErrCode executeCommand(WiseObjectType woType, string cmdName, GlobalId[] objIds)
    {
      return ErrCode.sOK;
    }

    public ErrCode undoEnded()
    {
      return ErrCode.sOK;
    }

    #endregion
  }
}
