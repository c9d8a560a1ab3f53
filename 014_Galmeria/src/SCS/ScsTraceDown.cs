namespace Galmeria.SCS
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Windows.Media;
  
  using Galmeria.Acad;
  using CAE;
  using Galmeria.Data;
  using Galmeria.Studio;
  using Galmeria.Studio.Forms;
  using Galmeria.Utils;
  using Galmeria.Utils.NetLib;
  using Galmeria.Reflection;
  using Galmeria.ObjectLib.WireCommon;
  using CAE.Module;
  using Studio.DocCore;

  /// <summary>
  /// Трасса вниз
  /// </summary>
  [Serializable]
  [UgoType(2018, Text = "Трасса: Спуск вниз", Version = 8)]
  [NoteTable(Text = "Трасса: Спуск вниз")]
  [SpecTableRoot]
  public class ScsTraceDown : AcadTraceDown, IRoomSlave, IPortSlave, IPortMasterSlave, IPortArchitecture, IDbSpecificationObject, IDbIdProvider, IWcPostObject, IScsWireTraceSegment, ICustomPropetyPage, IPropertyGridImageProvider, I3DRecalcHeightObject, INotRatatableDuringIndert
  {
    #region Constant Area Descriptions ...
    ///<summary>Имя вкладки(здесь оно же тип объекта(пользователь не видит))</summary>
    const string TabName = "Спуск вниз";
    #endregion Constant Area End
    #region Field Area Descriptions ...

    ///<summary>Версия обьекта</summary>
    public const Int32 version = 8;

    ///<summary>Точка вставки объекта</summary>
    private Point3d _position;

    /// <summary>Контейнер для методов и свойств обеспечивающий работу с кабелями</summary>
    private ClearableEmptyWithoutDefCtor<WireSegmentsContainer> _wireSegmentContainer = new ClearableEmptyWithoutDefCtor<WireSegmentsContainer>(null);

    ///<summary>Кол-во в спецификации</summary>
    private Double _specCount = 1;


    /// <summary>Обертка для доступа к реквизитам канала</summary>
    private ClearableSetNull<ScsCanalTraceWrapper<ScsTraceDown>> _knsWrapper = new ClearableSetNull<ScsCanalTraceWrapper<ScsTraceDown>>(null);

    /// <summary>
    /// Имя стояка
    /// </summary>
    [PropertyOrder(101)]
    [UgoProperty, Reflection.Property(Text = "Имя стояка", Category = "1. Маркировка")]
    public String PostName
    {
      get
      {
        return _postName;
      }
      set
      {
        _postName = value;
      }
    }
    private String _postName = "";

    /// <summary>
    /// Этаж
    /// </summary>
    [PropertyOrder(102)]
    [Reflection.Property(Text = "Номер этажа", Category = "1. Маркировка"), UgoProperty]
    public Int32 PostFloor
    {
      get
      {
        return _postFloor;
      }
      set
      {
        _postFloor = value;
      }
    }
    private Int32 _postFloor;

    /// <summary>
    /// Тип стояка
    /// </summary>
    ScsPostType IWcPostObject.PostType
    {
      get
      {
        return ScsPostType.DOWN;
      }
    }

    /// <summary>
    /// A descent has no upper height to set from the floor height; only an upward post would use
    /// this.
    /// </summary>
    void IWcPostObject.SetUpHeight(double floorHeight)
    {
      //do nothing
    }


    #endregion Field Area End
    #region Plugin Registration Methods Area Descriptions ...

    /// <summary>
    /// Конструктор
    /// </summary>
    public ScsTraceDown()
    {
      // The title doubles as the object type name and is also returned as SlaveName and
      // SlaveDbName.
      TitleName = ScsTraceDown.TabName;
      // Marks the descent as a slave object; it is attached to a trace rather than placed on its
      // own.
      _isSlave = true;
      // The container receives this object as its owner, so it must be created in the constructor
      // before any cable, volume or tooltip property is read.
      _wireSegmentContainer.Value = new WireSegmentsContainer(this);
    }

    /// <summary>
    /// Привязка трассы
    /// </summary>
    /// <param name="wo">рабочий объект с линией трассы</param>
    public override void Attach(IWsWoWrapper wo)
    {
      base.Attach(wo);
      // The position is taken from the work object's centre after the base attach, so Position
      // follows the trace line it was attached to.
      Position = wo.Center;
    }

    /// <summary>
    /// Создание виртуального объекта на трассе
    /// </summary>
    /// <returns>виртуальный объект на трассе</returns>
    protected override AcadTraceVirtual CreateVirtualTraceSegment()
    {
      return new ScsTraceSegment();
    }

    /// <summary>
    /// Перехватчик сохранения
    /// </summary>   
    /// <param name="wo">сохраняемый РО</param>
    public override void OnSave(IWsWoWrapper wo)
    {
      base.OnSave(wo);
      // The tooltip is rebuilt on every save so that it shows the cables, fittings and heights
      // current at that moment.
      wo.TooltipString = GetTooltipString();
    }

    /// <summary>Получение строки рекомендации для объекта</summary>
    public override String GetTooltipString()
    {
      String str = "Спуск вниз\n";
      ScsCanal canal = TraceCanal as ScsCanal;
      // The channel name is added only when the trace channel is an ScsCanal; other channel types
      // leave the line out.
      if (canal != null)
      {
        str += "Канал: " + TraceCanal.DbCanalName;
      }

      string tt = WireSegmentContainer.CableTooltip;
      // An empty cable tooltip adds no line, so the text does not gain a blank row.
      if (!String.IsNullOrEmpty(tt))
      {
        str += "\n" + tt;
      }

      foreach (AcadDbData fitting in FittingsInTrace)
      {
        str += "\n" + fitting.TitleName;
      }

      str += "\nНижняя отметка: " + LowHeight;
      str += "\nВерхняя отметка: " + UpHeight;

      return str;
    }
    #endregion Plugin Registration Methods Area Ends
    #region Methods Area Descriptions ...

    public override Boolean Show2DUgo
    {
      get
      {
        return false;
      }
    }

    #endregion Methods Area End

    #region Методы реализующие IWcPostObject
    ///<summary>Глубина монтажа трафика</summary>
    public Double MountingHeight
    {
      get
      {
        // For a descent, the mounting depth is the DownHeight of the trace.
        return ((ITraceVertical)this).DownHeight;
      }
    }

    #endregion
    #region Методы реализующие IRecalcHeight
    /// <summary>расчитать/пересчитать максимальную высоту</summary>
    public void RecalcHeight()
    {
      // The heights must be recalculated first, because the insertion point's Z below is built
      // from the LowHeight this call produces.
      RecalcHeight(new List<Double>(), true, false); ;

      using (IWsWoWrapper wWrap = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
      {
        wWrap.workWith(AcId);
        wWrap.Open();
        // The wrapper's Z is in drawing units: LowHeight is taken as metres, scaled to millimetres
        // and divided by AcadUnitSize. For example, LowHeight 2.5 with AcadUnitSize 1 gives Z =
        // 2500; with AcadUnitSize 1000 it gives Z = 2.5.
        wWrap.Center3D = new Point3d(Position.X, Position.Y, this.LowHeight * 1000 / this.AcadUnitSize);
        wWrap.Close();
      }
    }
    #endregion
    #region 3D
    /// <summary>
    /// Перегенерация 3d рабочих объектов
    /// </summary>
    public override void Regen3D()
    {
      // Heights are refreshed before the base regeneration so that the 3D objects are built at the
      // current LowHeight rather than the previous one.
      RecalcHeight();
      base.Regen3D();
    }
    #endregion

    #region IPropertyGridImageProvider Members
    ImageSource IPropertyGridImageProvider.PropertyGridImage
    {
      get 
      {
        // Without a child ScsCanal no image is shown, and the property grid receives null.
        ScsCanal canal = base.GetChild<ScsCanal>(typeof(ScsCanal));
        if (canal == null)
        {
          return null;
        }
        // The picture is chosen by the channel's height level.
        return canal.Db.GetBitmapOnLevel(canal.Height, false);
      }
    }

    string IPropertyGridImageProvider.PropertyGridImagePath
    {
      get { return String.Empty; }
    }

    private EventHandler cn;
    public event EventHandler PropertyGridImageChanged
    {
      add
      {
        EventHandler _oServer;
        EventHandler _oNewServer;

        // Lock-free subscription: the delegate chain is rebuilt from a snapshot and stored only if
        // no other thread changed the field meanwhile, otherwise the loop retries with the new
        // value.
        do
        {
          _oServer = cn;
          _oNewServer = (EventHandler)System.Delegate.Combine(_oServer, value);
        }
        while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref cn, _oNewServer, _oServer) != _oServer);
      }
      remove
      {
        EventHandler _oServer;
        EventHandler _oNewServer;

        // Same compare-and-swap retry as in add, so a concurrent add and remove cannot lose either
        // change.
        do
        {
          _oServer = cn;
          _oNewServer = (EventHandler)System.Delegate.Remove(_oServer, value);
        }
        while (System.Threading.Interlocked.CompareExchange<EventHandler>(ref cn, _oNewServer, _oServer) != _oServer);
      }
    }

    private void InvokePropertyGridImageChanged()
    {
      // The null check and the call read the field twice, so a handler removed between them can
      // still be invoked or the call can meet null under concurrent removal.
      if (this.cn != null)
      {
        cn(this, EventArgs.Empty);
      }
    }
    #endregion

    private List<AcadDbData> FittingsInTrace
    {
      get
      {
        return GetChildren<AcadDbData>(typeof(IFittingDataObject));
      }
    }

    /// <summary>
    /// определение текущего стиля в зависимости от типа трассы.
    /// </summary>
    protected override void SetDefaultObjectLayer()
    {
      // The layer is looked up under the ScsTrace type name, so a descent shares the layer
      // settings of an ordinary trace.
      AcadSystemLayer layer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof(ScsTrace).Name);
      if (layer == null)
      {
        // When no layer is configured for that name, the object keeps its current layer.
        return;
      }
      ToolwareModule.LayerService.SetObjectLayer(this, layer);
    }

    /// <summary>
    /// Получить описание для выноски
    /// </summary>
    /// <param name="type">Тип выноски</param>
    /// <param name="noteType">Тип выноски</param>
    /// <param name="arrowType">Стиль стрелки</param>
    /// <param name="strData">данные для выноски</param>
    /// <returns>Признак, что необходимо использовать параметры noteType, arrowType</returns>
    public override Boolean GetNoteData(NoteTypeEnum type, out CadNoteTypeList noteType, out AcadNoteLineArrow arrowType, out String[] strData)
    {
      // These defaults apply whenever the method returns false; callers should use noteType,
      // arrowType and strData only when it returns true.
      noteType = (CadNoteTypeList)0;
      strData = null;
      arrowType = (AcadNoteLineArrow)(-1);
      switch (type)
      {
        case NoteTypeEnum.Custom1: 	// "Схематичная выноска для труб с изолтрассой"
        case NoteTypeEnum.Custom2: 	// "Таблица данных о трубе с изолтрассой"
        case NoteTypeEnum.Custom3: 	// "Таблица данных о трубе с изолтрассой на Спуск вниз"
        case NoteTypeEnum.Custom4: 	// "Таблица данных о трубе с изолтрассой на Спуск вверх"
          // The pipe callouts with an insulated route are not produced by this object.
          return false;

        case NoteTypeEnum.DataTableShowCanal: // Канал
          if (TraceCanal != null)
          {
            noteType = CadNoteTypeList.UP_LINE_TYPE;
            strData = new String[] { TraceCanal.DbCanalName };
            arrowType = AcadNoteLineArrow.NO_LINE;
            return true;
          }
          else
            return false;

        case NoteTypeEnum.DataTableShowDatas: //Глубина монтажа
          if (TraceCanal != null)
          {
            // A depth callout needs no text data, so strData stays null here even though the
            // method returns true.
            noteType = CadNoteTypeList.UP_LINE_TYPE;
            arrowType = AcadNoteLineArrow.NO_LINE;
            return true;
          }
          else
            return false;

        case NoteTypeEnum.DataTableShowTrass:
          // Returns true while noteType, arrowType and strData keep their defaults (0, -1 and
          // null).
          return true;

        default:
          return false;
      }
    }
    #region AcadPlaceableObject members

    public override System.Enum Image
    {
      get
      {
        return Galmeria.ObjectLib.WireCommon.Images.Trace;
      }
    }

    public Point3d Position
    {
      get
      {
        return _position;
      }
      set
      {
        _position = value;
      }
    }


    #endregion

    #region IRoomSlave Members

    public string Category
    {
      get { return null; }
    }

    public int RoomIndex
    {
      get
      {
        // -1 means the descent is not tied to any room, and the setter ignores any value assigned.
        return -1;
      }
      set
      {
      }
    }

    public string SlaveName
    {
      get { return TitleName; }
    }

    public string SlaveDbName
    {
      get { return TitleName; }
    }

    public object SlaveOwner
    {
      get { return this; }
    }

    #endregion

    public override Galmeria.Utils.CwColor TextColor
    {
      get
      {
        return CwColors.Black;
      }
    }


    List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
    {
      get
      {
        List<IDbSpecificationObject> ret = new List<IDbSpecificationObject>();
        List<IFittingDataObject> children = this.GetChildren<IFittingDataObject>(typeof(IFittingDataObject));
        foreach (IFittingDataObject data in children)
        {
          // Only fittings that also implement IDbSpecificationObject are passed to the
          // specification; other fittings are skipped.
          if (data is IDbSpecificationObject)
          {
            ret.Add(data as IDbSpecificationObject);
          }
        }
        return ret;
      }
    }

    public double SpecCount
    {
      get
      {
        return _specCount;
      }
      set
      {
        _specCount = value;
      }
    }

    public bool IsSpec
    {
      get
      {
        // The descent always appears in the specification, and the setter ignores assignments.
        return true;
      }
      set
      {
        //Ничего не делать
      }
    }

    #region IDbIdProvider Members

    int IDbIdProvider.DbId
    {
      get
      {
        // The descent has no database identifier; the constant -1 cannot be changed through the
        // setter.
        return -1;
      }
      set
      {
        //изменять нельзя
      }
    }

    #endregion

    /// <summary>
    /// Контейнер для методов и свойств обеспечивающий работу с кабелями
    /// </summary>
    [NoteField(Text = "Кабели")]
    public WireSegmentsContainer WireSegmentContainer
    {
      get { return _wireSegmentContainer.Value; }
    }

    /// <summary>
    /// список пользовательских кабелей
    /// </summary>
    [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCustomUserCable))]
    public List<ScsCustomUserCable> UserCables
    {
      get { return WireSegmentContainer.UserCables; }
    }

    /// <summary>
    /// список строк объемного расчёта кабеля по каналам
    /// </summary>
    [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCanalVolume))]
    public List<ScsCanalVolume> CanalVolumes
    {
      get { return WireSegmentContainer.CanalVolumes; }
    }

    /// <summary>
    /// список строк объемного расчёта кабеля по каналам
    /// </summary>
    [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsCanalSpace))]
    public List<ScsCanalSpace> CanalSpaces
    {
      get { return WireSegmentContainer.CanalSpaces; }
    }

    /// <summary>
    /// список строк расчёта длин кабеля по участкам трассы
    /// </summary>
    [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsSegmentCable))]
    public List<ScsSegmentCable> RouteCables
    {
      get { return WireSegmentContainer.RouteCables; }
    }

    /// <summary>
    /// сброс данных прокладки кабелей
    /// </summary>
    /// <param name="appType">тип прокладки кабеля</param>
    /// <param name="conType">тип соединения</param>
    public void Reset(ApplicationTypeEnum appType, CableTypeEnum conType)
    {
      WireSegmentContainer.Reset(appType, conType);
    }

    /// <summary>
    /// удаление прокладок кабеля выбранного типа
    /// </summary>
    /// <param name="appType">тип прокладки кабеля, по которому надо очистить трассу</param>
    /// <param name="conType">тип соединения</param>
    public void Clear(ApplicationTypeEnum appType, CableTypeEnum conType)
    {
      WireSegmentContainer.Clear(appType, conType);
    }

    /// <summary>
    /// Удаление всех принадлежащих трассе кабелей
    /// </summary>
    public Boolean Clear()
    {
      return WireSegmentContainer.Clear();
    }

    /// <summary>
    /// Добавление кабелей в блок
    /// </summary>
    /// <param name="appType">тип прокладки кабеля</param>
    /// <param name="conType">тип соединения</param>
    /// <param name="segId">Id сегмента кабеля</param>
    /// <param name="masterId">глобальный идентификатор мастера</param>
    /// <param name="outId">глобальный идентификатор выхода</param>
    /// <param name="cable">объект кабеля</param>
    /// <param name="cableCount">количество кабелей</param>
    /// <returns>сегмент кабеля</returns>
    public ScsSegmentCable AppendCable(ApplicationTypeEnum appType, CableTypeEnum conType, int segId, GlobalId masterId, GlobalId outId, IDbCable cable, int cableCount)
    {
      return WireSegmentContainer.AppendCable(appType, conType, segId, masterId, outId, cable, cableCount);
    }

    /// <summary>
    /// Добавление кабелей для определённой пары в блок
    /// </summary>
    /// <param name="appType">тип прокладки кабеля</param>
    /// <param name="conType">тип соединения</param>
    /// <param name="masterId">глобальный идентификатор мастера</param>
    /// <param name="outId">глобальный идентификатор выхода</param>
    public void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
    {
      WireSegmentContainer.AppendUserCable(appType, conType, masterId, outId);
    }

    /// <summary>
    /// Метод для получения пользовательского кабеля с учётом фитингов и трассы
    /// </summary>
    /// <param name="appType">тип прокладки кабеля</param>
    /// <param name="conType">тип соединения</param>
    /// <param name="masterId">глобальный идентификатор мастера</param>
    /// <param name="outId">глобальный идентификатор выхода</param>
    /// <returns>пользовательский кабель</returns>
    public ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
    {
      ScsCustomUserCable cable = WireSegmentContainer.GetUserCable(appType, conType, masterId, outId);
      if (cable != null)
      {
        // The returned cable is bound to this segment's AcId so it can be matched back to this
        // descent.
        cable.SegId = this.AcId;
      }
      return cable;
    }

    /// <summary>
    /// Удаление кабелей для определённой пары в блоке
    /// </summary>
    /// <param name="appType">тип прокладки кабеля</param>
    /// <param name="conType">тип соединения</param>
    /// <param name="masterId">глобальный идентификатор мастера</param>
    /// <param name="outId">глобальный идентификатор выхода</param>
    public void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId)
    {
      WireSegmentContainer.RemoveUserCable(appType, conType, masterId, outId);
    }

    /// <summary>
    /// Метод создания массива прокладок и последующей передачи его в комбайн для разжелобки
    /// </summary>
    public GroomingItem DoGrooming()
    {
      return WireSegmentContainer.DoGrooming();
    }

    /// <summary>
    /// Метод для получения списков групп кабелей, объединённых по типу прокладки, типу кабеля и выходу.
    /// </summary>
    /// <returns>Список групп</returns>
    public List<GroomingCableGroup> GetGroomingCableGroups()
    {
      return WireSegmentContainer.GetGroomingCableGroups();
    }

    /// <summary>
    /// аттач объемного расчёта кабеля по каналам
    /// </summary>
    [UgoProperty]
    public ScsCableVolumeAttachment CableVolumeAttachment
    {
      get
      {
        return WireSegmentContainer.CableVolumeAttachment;
      }
      set
      {
        WireSegmentContainer.CableVolumeAttachment = value;
      }
    }

    /// <summary>
    /// Канал, в котором лежит спуск вниз
    /// </summary>
    public ScsCanal Canal
    {
      get { return WireSegmentContainer.Canal; }
    }

    [SpecField(Text = "Список групп")]
    public List<ElGroupSegment> GroupSegments
    {
      get
      {
        if (Canal == null)
        {
          // Without a channel an empty list is returned instead of null, so specification code can
          // iterate it directly.
          return new List<ElGroupSegment>();
        }
        return Canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment));
      }
    }

    #region Ката подтаблиц в свойствах
    /// <summary>
    /// Доступ к реквизитам канала
    /// </summary>
    [SubProperty]
    public ScsCanalTraceWrapper<ScsTraceDown> KnsWrapper
    {
      get
      {
        // The wrapper is created lazily and then cached, so it keeps the channel that TraceCanal
        // held on first access, or null if that was not an ScsCanal.
        if (_knsWrapper.Value == null)
        {
          _knsWrapper.Value = new ScsCanalTraceWrapper<ScsTraceDown>(this, TraceCanal as ScsCanal, TabName);
        }
        return _knsWrapper.Value;
      }
    }
    #endregion //Ката

    #region Custom Property Page Reflection
    void ICustomPropetyPage.BeforShowPropPage()
    {
    }

    void ICustomPropetyPage.AfterShowPropPage()
    {
    }

    void ICustomPropetyPage.SetForm(System.Windows.Forms.Form form)
    {
      // The form is handed to the wrapper that draws the channel details, so the custom page can
      // compose its structure in it.
      this.KnsWrapper.StructureComposeForm = form;
    }

    bool ICustomPropetyPage.DoAction()
    {
      return false;
    }

    bool ICustomPropetyPage.IsOwnPropertyPage()
    {
      // The object supplies its own property page, which is opened through KnsWrapper.
      return true;
    }

    void ICustomPropetyPage.ShowProprtyPage()
    {
      KnsWrapper.ShowProprtyPage();
    }
    #endregion
  }
}
