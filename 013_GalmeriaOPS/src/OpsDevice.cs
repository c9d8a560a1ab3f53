/*
 * Base class for the equipment this module places in a drawing. It holds the label, database
 * binding, marking and train-number properties shown in the property grid, and it answers
 * connection questions by inspecting its child OpsSlotSocket objects. Each socket links to a
 * socket on another device through Master and Slaves; GetNodeOfMasterSlot, GetMasterStr and
 * GetSlaveTrainNumber follow the Master link upward to the owning device, and derived classes
 * build their marking strings from these results. Child CaeFider objects are exposed through the
 * feeder-shell interfaces and numbered by type, and zero voltage drop and zero upstream impedance
 * are reported to electrical calculations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Controls.UI;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Electrica;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.OPS.Box;
using Galmeria.OPS.DbObjects;
using Galmeria.OPS.Reports;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio.DocCore;


namespace Galmeria.OPS
{
  [DebuggerDisplay("Label = {Label} Type = {GetType()}")]
  [Galmeria.Reflection.NoteTable(Text = "Оборудование ОПС")]
  public class OpsDevice : ScsVerticalCableObject, IPortMaster, IPortMasterSlave, IPortArchitecture,
                          ILabeledObject, ICaeDevice, ICaeSubFiderObjects, IFidersShell, IBusDevice, IMultiLetterCodeProvider
  {
    #region overrides

    /// <summary>
    /// Default label, used until Label is assigned.
    /// </summary>
    private string _label = "Устройство ОПС";

    public override bool IsSingleOut
    {
      get { return false; }
    }

    public override bool IsSingleSlave
    {
      get { return false; }
    }

    [SpecField]
    public DbOpsDevice Db
    {
      get { return DbRef as DbOpsDevice; }
    }
    #endregion

    #region Функции

    /// <summary>
    /// Appends the name of every master-side socket. The device count from
    /// GetSlaveDevicesByNumberDeep, followed by a newline, is added only for a socket that has no
    /// Master of its own.
    /// </summary>
    protected void MakeSlotSocketTooltips(StringBuilder str)
    {
      List<OpsSlotSocket> masterSlotSockets = GetMasterSlotSockets();
      foreach (OpsSlotSocket slotSocket in masterSlotSockets)
      {
        str.Append(slotSocket.Name);
        int busyCount = slotSocket.GetSlaveDevicesByNumberDeep().Count;
        if (slotSocket.Master == null)
        {
          str.AppendFormat(" - ({0} устройств подключено)\n", busyCount);
        }
      }
    }
    
    protected override void SetDefaultObjectLayer()
    {
      // The layer is looked up by runtime type name, so each subclass gets its own layer setting
      // unless it overrides this method. If no layer is configured, the object's layer is left
      // unchanged.
      AcadSystemLayer ov = CaeModule.SettingsService.LayerSettings.GetLayer(GetType().Name);
      if (ov == null)
      {
        return;
      }
      ToolwareModule.LayerService.SetObjectLayer(this, ov);
    }

    public const int version = 17;


    public override void Attach(IWsWoWrapper wo)
    {
      base.Attach(wo);
      // Rotation is copied from the wrapper only after the base attach has run.
      Rotation = wo.Rotation;
    }


    [UgoProperty]
    [Reflection.PropertyOrder(99)]
    [OpsExtendedCableDicField(Text = "Позиция (Маркировка)")]
    [OpsAddressTableField(Text = "Позиция (Маркировка)")]
    [OpsTableCablingField(Text = "Позиция (Маркировка)")]
    [Reflection.Property(Text = "Позиция (Маркировка)", Category = CommonCategories.Main)]
    public override string Label
    {
      get { return _label; }

      set
      {
        _label = value;
        // TitleName is kept in step because ToString returns TitleName; OnObjectChanged then
        // signals the change.
        TitleName = value;
        OnObjectChanged();
      }
    }
    private bool _isDoMarking = true;

    [Reflection.Property(Text = "Авт. маркировка", Category = CommonCategories.Main)]
    [Reflection.PropertyOrder(100)]
    [UgoProperty(DefValue = true)]
    public override bool IsDoMarking
    {
      get { return _isDoMarking; }
      set { _isDoMarking = value; }
    }


    private int _dbId;

    [UgoProperty]
    public override int DbId
    {
      get { return _dbId; }
      set { _dbId = value; }
    }

    [Reflection.PropertyOrder(101)]
    [TypeConverter(typeof(DbIdConverter))]
    [Reflection.Property(Text = "Привязка к БД", Category = CommonCategories.Main)]
    [Reflection.PropPageButton(Text = "Привязка к БД",
                     Icon = Galmeria.CAE.Images.DbIdLink,
                     HandlerType = typeof(OpsDeviceDbIdChangerButtonHandler))]
    [RefreshProperties(RefreshProperties.All)]
    [Editor(typeof(DbIdEditor<OpsDeviceDbIdChangerButtonHandler>), typeof(UITypeEditor))]
    public virtual int DbIdPrp
    {
      // Property-grid front for DbId, with the database-link editor and button;
      // RefreshProperties.All makes the grid reread every property after an edit.
      get { return DbId; }
      set { DbId = value; }
    }

    public Type DbIdPrpType
    {
      // Gets the record type to bind by calling EmptyDbRef, which subclasses override to return
      // their own empty record.
      get { return EmptyDbRef().GetType(); }
    }

    protected override int GetDbId()
    {
      return DbId;
    }

    private bool _isSpec = true;

    [Reflection.PropertyOrder(190)]
    [UgoProperty]
    [Reflection.Property(Text = "Выводить в спецификацию", Category = CommonCategories.Main)]
    public override bool IsSpec
    {
      get { return _isSpec; }
      set { _isSpec = value; }
    }


    private int _trainNumber;

    [UgoProperty]
    public int TrainNumber
    {
      get { return _trainNumber; }
      set { _trainNumber = value; }
    }

    private string _trainNumberForMarkingStr = string.Empty;

    [UgoProperty]
    [Reflection.Property(Text = "Номер в шлейфе", ReadOnly = true, Category = CommonCategories.Main)]
    public string TrainNumberForMarkingStr
    {
      // Starts empty rather than null. It is read-only in the grid, and annunciators return it as
      // their number-in-train mark.
      get { return _trainNumberForMarkingStr; }
      set { _trainNumberForMarkingStr = value; }
    }
    
    /// <summary>
    /// Per the dynamic filter, this is shown in the grid only while IsOwnMultiLetterCode is true.
    /// </summary>
    private string _multiLetterCode;
    [Reflection.Property(Text = "Многобуквенный код", Category = CommonCategories.Main)]
    [Reflection.DynamicPropertyFilter("IsOwnMultiLetterCode", "True")]
    [Reflection.PropertyOrder(199)]
    [Markable("Многобуквенный код")]
    [UgoProperty]
    public string MultiLetterCode
    {
      get { return _multiLetterCode; }
      set { _multiLetterCode = value; }
    }

    [Reflection.PropertyOrder(198)]
    [UgoProperty]
    [Reflection.Property(Text = "Индивидуальный код", Category = CommonCategories.Main)]
    public bool IsOwnMultiLetterCode { get; set; }

    #endregion

    #region Выноска трассы

    [Reflection.PropertyOrder(121)]
    [Galmeria.Reflection.NoteField(Text = "Высота установки (мм) [Выноска]")]
    public string MountingHeightStr
    {
      get
      {
        // Produces a signed whole number in millimetres, treating MountingHeight as metres as the
        // tooltip does. For example, 2.5 gives "+2500" and 0 gives "+0". The int cast truncates,
        // so 2.5004 also gives "+2500".
        double height = MountingHeight;
        string heightStr = string.Empty;
        if (height < 0)
        {
          heightStr += "-";
        }
        else
        {
          heightStr += "+";
        }
        int sm = (int)(height * 1000);
        heightStr += sm.ToString();
        return heightStr;
      }
    }
    #endregion

    public List<OpsSlotSocket> GetMasterSlotSockets()
    {
      return OpsDeviceExtension.GetMasterSlotSockets(this);
    }

    public List<OpsBoxContactGroup> GetBoxContactGroup()
    {
      // Copies the OpsBoxContactGroup children into a new list on each call.
      var list = new List<OpsBoxContactGroup>();
      foreach (OpsBoxContactGroup child in GetChildren<OpsBoxContactGroup>(typeof(OpsBoxContactGroup)))
      {
        list.Add(child);
      }
      return list;
    }

    public OpsSlotSocket GetSlaveOf(OpsSlotSocket slotSocket)
    {
      // Of this device's sockets with the same link type as the given socket, returns the first
      // one listed among that socket's Slaves, or null if none is.
      List<OpsSlotSocket> slots = OpsDeviceExtension.GetSocketByType(this, slotSocket.Db.LinkType);
      foreach (OpsSlotSocket ops in slots)
      {
        if (slotSocket.Slaves.Contains(ops))
        {
          return ops;
        }
      }
      return null;
    }
    /// <summary>
    /// Получить почку подключения устройства
    /// </summary>
    protected virtual IAcadObject GetNodeOfMasterSlot(IAcadObject device)
    {
      // The device is passed in so that callers can climb more than one level, as the annunciator
      // does for a controller. The first slave-role socket whose Master is an OpsSlotSocket wins,
      // and the node owning that master socket is returned. Null means no such connection exists.
      List<OpsSlotSocket> slots = device.GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket));
      OpsSlotSocket masterSlot = null;
      foreach (OpsSlotSocket ops in slots)
      {
        if (ops.IsSlotSlave)
        {
          masterSlot = ops.Master as OpsSlotSocket;
          if (masterSlot != null)
          {
            break;
          }
        }
      }
      if (masterSlot == null)
      {
        return null;
      }
      return masterSlot.MainAcadNodeOwner;
    }

    /// <summary>
    /// Это мастер устройство, которое разрешает считывать информацию об подключеных устройствах?
    /// </summary>
    public virtual bool IsMasterDevice
    {
      get { return false; }
    }

    #region IPortMasterSlave
    public override string GetTooltipString()
    {
      // Same layout as the annunciator tooltip, but without the address-type line.
      StringBuilder str = new StringBuilder();
      str.Append(Label + "\n");
      str.Append("БД: " + Db.DbName + "\n");
      string masterStr = GetMasterStr();
      if (!string.IsNullOrEmpty(masterStr))
      {
        str.Append("Подключен: " + masterStr + "\n");
      }
      str.Append("H = " + MountingHeight + "м.");
      return str.ToString();
    }
    #endregion

    public string GetMasterStr()
    {
      // Counts the sockets that have a Master and keeps the last one found. Exactly one connection
      // produces text; zero or several give an empty string. The text is the owner's label, then "
      // - ", then the master socket's name, for example "P1 - L2". If the owner is not an
      // OpsDevice, only " - L2" remains.
      List<OpsSlotSocket> list = GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket));
      int i = 0;
      OpsSlotSocket master = null;
      foreach (OpsSlotSocket item in list)
      {
        if (item.Master != null)
        {
          master = item.Master as OpsSlotSocket;
          i++;
        }
      }
      if (i != 1)
      {
        return "";
      }
      string str = "";
      {
        OpsDevice opsDevice = master.ParentObject as OpsDevice;
        if (opsDevice != null)
        {
          str += opsDevice.Label;
        }
        return str + " - " + master.Name;
      }
    }

    #region ILabeledObject Members

    protected string GetMarkOfControlDevice()
    {
      string mark = "";
      // Missing connection gives "X". A short-circuit protection device above defers to its own
      // MarkControllerDevice. Otherwise the number comes from IMasterDeviceNumberProvider, and an
      // upstream object without that interface, or an empty number, also gives "X".
      IAcadObject masterObj = GetNodeOfMasterSlot(this);
      if (masterObj == null)
      {
        return "X";
      }
      if (masterObj is OpsShortCircuitProtectionDevice)
      {
        return (masterObj as OpsShortCircuitProtectionDevice).MarkControllerDevice;
      }
      var numberProvider = masterObj as IMasterDeviceNumberProvider;
      if (numberProvider != null)
      {
        mark = numberProvider.MasterDeviceNumber;
      }
      if (string.IsNullOrEmpty(mark))
      {
        return "X";
      }
      return mark;
    }

    string ILabeledObject.Marking
    {
      // Marking maps onto Label, so setting it also updates TitleName and raises the change
      // notification.
      get { return Label; }
      set { Label = value; }
    }

    #endregion

    /// <summary>
    /// Является ли устройство диктующим для трассы
    /// </summary>
    public virtual bool IsDictate
    {
      // Annunciators override this to return false.
      get { return true; }
    }

    #region IPortMasterSlave Members
    public virtual List<IPort> PortList
    {
      get
      {
        // Ports are listed in a fixed order: slot sockets first, then fiders, then switch
        // sections.
        var list = new List<IPort>();
        list.AddRange(GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)).ToArray());
        list.AddRange(GetChildren<CaeFider>(typeof(CaeFider)).ToArray());
        list.AddRange(GetChildren<ElSwitchSection>(typeof(ElSwitchSection)).ToArray());
        return list;
      }
    }

    public bool IsPortExpandable
    {
      get { return false; }
    }

    #endregion

    #region IPortSlave Members

    public override string SlaveName
    {
      get { return Label; }
    }

    /// <summary>
    /// Получить номер шлейфа от управляющего устройства
    /// </summary>
    protected string GetSlaveTrainNumber()
    {
      // Uses the first slave-role socket whose Master is an OpsSlotSocket; a device with no such
      // socket gives "X".
      List<OpsSlotSocket> slots = GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket));
      foreach (OpsSlotSocket item in slots)
      {
        if (item.IsSlotSlave)
        {
          OpsSlotSocket master = item.Master as OpsSlotSocket;
          if (master != null)
          {
            return GetTrainNumberBySlot(master);
          }
        }
      }
      return "X";
    }

    private string GetTrainNumberBySlot(OpsSlotSocket masterSlot)
    {
      // Walks upward recursively. Both a short-circuit protection device and a control device
      // whose IsStartNewTrain is false pass the question to their own connection. The first slot
      // that does start a train supplies its TrainName, and an empty TrainName gives "X".
      OpsShortCircuitProtectionDevice scpd = masterSlot.MainAcadNodeOwner as OpsShortCircuitProtectionDevice;
      if (scpd != null)
      {
        return scpd.GetSlaveTrainNumber();
      }

      IControlDevice controlDevice = masterSlot.MainAcadNodeOwner as IControlDevice;

      if (controlDevice != null && !controlDevice.IsStartNewTrain)
      {
        return (controlDevice as OpsDevice).GetSlaveTrainNumber();
      }

      if (string.IsNullOrEmpty(masterSlot.TrainName))
      {
        return "X";
      }
      return masterSlot.TrainName;
    }
    #endregion

    public Point3d Rotation { get; set; }

    public override string NumberInProjectMark
    {
      // Always empty; assignments are discarded.
      get { return string.Empty; }
      set { }
    }


    #region ITrainTableProvider Members

    [OpsTrainTableField(Text = "Маркировка устройства")]
    public string OpsTrainTableMark
    {
      get
      {
        // Only control devices and controllers get a mark. A control device shows its label, plus
        // "\n(DbName)" when a database name is set. A controller inserts its main master's label
        // in brackets before that, for example "K1(P1)\n(DbName)". Every other device gives an
        // empty string.
        if (this is OpsControlDevice)
        {
          string markStr = Label;
          if (!string.IsNullOrEmpty(Db.DbName))
          {
            markStr += string.Format("\n({0})", Db.DbName);
          }
          return markStr;
        }
        if (this is OpsController)
        {
          string markStr = Label;
          string mainMaster = GetMainMasterName();
          if (!string.IsNullOrEmpty(mainMaster))
          {
            markStr += string.Format("({0})", mainMaster);
          }
          if (!string.IsNullOrEmpty(Db.DbName))
          {
            markStr += string.Format("\n({0})", Db.DbName);
          }
          return markStr;
        }


        return string.Empty;
      }
    }

    protected string GetMainMasterName()
    {
      // Returns the label of the first connected socket's owner that is an OpsDevice; sockets
      // whose owner is of another type are skipped.
      foreach (OpsSlotSocket slot in GetChildren<OpsSlotSocket>(typeof(OpsSlotSocket)))
      {
        if (slot.Master != null)
        {
          OpsDevice dev = slot.Master.MainAcadNodeOwner as OpsDevice;
          if (dev != null)
          {
            return dev.Label;
          }
        }
      }
      return string.Empty;
    }
    #endregion

    public override string ToString()
    {
      return TitleName;
    }

    #region IFider Members

    public virtual List<CaeFider> Fiders
    {
      get { return GetChildren<CaeFider>(typeof(CaeFider)); }
    }

    #endregion

    #region ICaeSubFiderObjects Members

    public List<IFiderObject> FiderObjects
    {
      get
      {
        return GetChildren<IFiderObject>(typeof(IFiderObject));
      }
    }


    #endregion

    public override bool IsTrainMaster
    {
      get { return false; }
    }

    #region ICaeServiceFider Members

    public bool IsMainShell
    {
      get { return true; }
    }

    public bool IsSubBoard
    {
      get { return false; }
    }
    #endregion

    #region IFilderShell Members

    public void RenumberGroups(string prefix)
    {
      // Keeps one counter per fider type and walks ContentList in order; only input fiders take
      // the prefix. With prefix "Q" and the order output, input, output, input, the group numbers
      // are "1", "Q1", "2", "Q2". Fiders of other types and non-fider nodes are left untouched.
      int outputNumber = 0;
      int sectionNumber = 0;
      int inputNumber = 0;

      foreach (IAcadObject node in ContentList)
      {
        CaeFider fider = node as CaeFider;
        if (fider == null)
        {
          continue;
        }
        switch (fider.FiderType)
        {
          case FiderTypeEnum.OUTPUT_FIDER:
            outputNumber++;
            fider.GroupNumber = outputNumber.ToString();
            break;
          case FiderTypeEnum.INPUT_FIDER:
            inputNumber++;
            fider.GroupNumber = prefix + inputNumber;
            break;
          case FiderTypeEnum.SECTION_FIDER:
            sectionNumber++;
            fider.GroupNumber = sectionNumber.ToString();
            break;
          default:
            break;
        }
      }
    }
    #endregion

    #region IFidersShell Members

    public List<IPort> ShellFilling
    {
      get { return GetChildren<IPort>(typeof(CaeFider)); }
    }

    public List<CaeFider> InputFiders
    {
      // Always a new empty list, so AllFiders equals OutFiders.
      get { return new List<CaeFider>(); }
    }

    public List<CaeFider> AllFiders
    {
      get { return OutFiders; }
    }

    public List<CaeFider> OutFiders
    {
      get { return GetChildren<CaeFider>(typeof(CaeFider)); }
    }

    #endregion
    #region ICaeDevice Members
    double ICaeDevice.PaperScale
    {
      get { return base.PaperScale; }
    }
    #endregion

    IDbObject IBusDevice.Db
    {
      get { return base.Db; } 
    }

    public double GetUpWireDeltaU(CaeFider inFider)
    {
      // Always zero: this device adds no voltage drop for the upstream wire.
      return 0.0;
    }

    public void GetUpperSystemR(out double system_Rkz_up_Full, out double system_Rkz_up, out double system_Xkz_up, out double system_Rkz_up_0, out double system_Xkz_up_0)
    {
      // Every upstream resistance and reactance output is set to zero.
      system_Rkz_up_Full = 0.0;
      system_Rkz_up = 0.0;
      system_Xkz_up = 0.0;
      system_Rkz_up_0 = 0.0;
      system_Xkz_up_0 = 0.0;
    }
  }
}
