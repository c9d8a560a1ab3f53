/*
 * Declares contracts, with no implementation, through which SCS objects expose cables, canals,
 * rooms, shells, power and lighting calculation results, and building marks. Several interfaces
 * combine platform bases such as IAcadObject, INode, IItemContainerOwner and
 * INotifyPropertyChanged, so a single implementer serves drawing, network and change-notification
 * code at once. Cable routing is spread over IScsWireTraceSegment, IDbCable and
 * IGroomingGroupResolver. A segment's AppendCable receives an IDbCable with a count, grooming
 * results come back as GroomingItem and GroomingCableGroup lists, and the resolver maps each cable
 * to a string and orders those lists. Every shell-related contract takes an ScsShellDistr as its
 * subject.
 */
using System;
using System.Collections.Generic;

using Galmeria.Acad;
using Galmeria.Utils;
using Galmeria.Data;
using System.ComponentModel;
using Galmeria.Et;
using Galmeria.Common.Nets;
using Galmeria.CAE;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Studio.DocCore;
using Galmeria.Reflection;

namespace Galmeria.SCS
  {
  /// <summary>
  ///  Интерфейс, для объектов котоыре имеют понятие номер мастер-устройства
  /// </summary>
  public interface IMasterDeviceNumberProvider: IAcadObject, Galmeria.Common.Nets.INode, IItemContainerOwner, INotifyPropertyChanged // INode временный
    {
    /// <summary>
    /// Read-only, with no setter in the contract, so the value comes from the implementer and any
    /// change to it can be announced only through the inherited PropertyChanged event.
    /// </summary>
    string MasterDeviceNumber { get; }
    }

  /// <summary>
  /// Exposes a device's cable outputs and cable slaves as lists, flags that describe them, and a
  /// lookup from a cable id to an object in the device.
  /// </summary>
  public interface ICableSupplyObject
    {
    bool IsSingleOut { get; }
    bool IsSingleSlave { get; }
    /// <summary>
    /// Both collections are returned as List&lt;T&gt;, so callers can add or remove entries
    /// directly; the contract itself does not tie the IsSingleOut and IsSingleSlave flags to the
    /// list counts.
    /// </summary>
    List<ScsCableOut> CabelOuts { get; }
    List<ScsCableSlave> CabelSlaves { get; }
    bool IsTrainMaster { get; }
    /// <summary>
    /// Looks up by GlobalId and returns an AcadObject; the signature does not say what comes back
    /// for an id that is not in the device.
    /// </summary>
    AcadObject GetCabelInDevice(GlobalId cabelId);
    }

  #region Интерфейс: IRoomSlave

  /// <summary>
  /// Интерфейс для подчиненного объекта помещения.
  /// </summary>
  public interface IRoomSlave : IPortSlave, IPortMasterSlave, IPortArchitecture
    {
    /// <summary>
    /// Координаты объекта.
    /// </summary>
    Point3d Position { get; }

    /// <summary>
    /// Category is a plain string, not an enum, so comparisons depend on the exact text.
    /// </summary>
    string Category{ get; }

    /// <summary>
    /// RoomIndex has a setter, unlike Position and Category, so room numbering can be assigned from
    /// outside after the object exists.
    /// </summary>
    int RoomIndex { get; set; }
    }
  #endregion // Интерфейс: IRoomSlave
  #region IScsWireTraceSegment
  /// <summary>
  /// Segment contract holding two kinds of cable, the canal with its volumes and spaces, and the
  /// grooming entry points.
  /// </summary>
  public interface IScsWireTraceSegment
    {
    List<ScsCustomUserCable> UserCables { get; }
    List<ScsSegmentCable> RouteCables { get; }
    /// <summary>
    /// Reset takes the same application-type and cable-type pair that every cable method below
    /// takes, so a reset is scoped by that pair.
    /// </summary>
    void Reset(ApplicationTypeEnum appType, CableTypeEnum conType);
    /// <summary>
    /// AppendCable returns an ScsSegmentCable. Its segId, IDbCable and cableCount have no
    /// counterpart in the user-cable methods, which identify a cable by application type, cable
    /// type, master id and out id alone.
    /// </summary>
    ScsSegmentCable AppendCable(ApplicationTypeEnum appType, CableTypeEnum conType, int segId, GlobalId masterId, GlobalId outId, IDbCable cable, int cableCount);
    void AppendUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId);
    /// <summary>
    /// Takes the same four arguments as AppendUserCable and RemoveUserCable; that tuple is the only
    /// key by which a user cable is addressed.
    /// </summary>
    ScsCustomUserCable GetUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId);
    void RemoveUserCable(ApplicationTypeEnum appType, CableTypeEnum conType, GlobalId masterId, GlobalId outId);
    /// <summary>
    /// DoGrooming returns a single GroomingItem, while GetGroomingCableGroups returns the groups as
    /// a list.
    /// </summary>
    GroomingItem DoGrooming();
    List<GroomingCableGroup> GetGroomingCableGroups();

    ScsCanal Canal { get; }
    List<ScsCanalVolume> CanalVolumes { get; }
    List<ScsCanalSpace> CanalSpaces { get; }
    /// <summary>
    /// CableVolumeAttachment is the only settable member of the segment; the canal, volumes and
    /// spaces are read-only references.
    /// </summary>
    ScsCableVolumeAttachment CableVolumeAttachment { get; set; }
    /// <summary>
    /// The parameterless Clear reports a bool, while the overload scoped by the two type arguments
    /// returns nothing.
    /// </summary>
    bool Clear();
    void Clear(ApplicationTypeEnum ops, CableTypeEnum control);
    }

  #endregion // IScsWireTraceSegment

  #region IDbCable
  /// <summary>
  /// Общий интерфейс для кабелей в БД
  /// </summary>
  public interface IDbCable
    {
    /// <summary>
    /// DbId and DbName are settable, while the mark, section, designation, description,
    /// manufacturer, mass and code are read-only.
    /// </summary>
    int DbId { get; set; }
    /// <summary>
    /// NoteField labels attach display text to four properties only; the rest carry none.
    /// </summary>
    [NoteField(Text = "Имя")]
    string DbName { get; set; }
    [NoteField(Text = "Марка")]
    string DbMarkName { get; }
    [NoteField(Text = "Сечение")]
    string DbSectionArea { get; }
    [NoteField(Text = "Обозначение проводников")]
    string DbConductsDesignation { get; }
    /// <summary>
    /// Diameter is the only numeric measure here; Mass is exposed as a string, so any arithmetic on
    /// it needs parsing first.
    /// </summary>
    double Diameter { get; set; }
    string DbSpecDescription { get; }
    string Manufacturer { get; }
    string Mass { get; }
    string DbCode { get; }
    }
  #endregion //IDbCable

  #region ICord
  /// <summary>
  /// Declares its own Diameter with both accessors, independent of IDbCable, and takes its database
  /// identity from IDbIdProvider.
  /// </summary>
  public interface ICord : IDbSpecificationObject, IDbIdProvider
    {
    double Diameter { get; set; }
    }
  #endregion // ICord

  #region Interface: IConnect

  /// <summary>
  /// Интерфейс для объекта "Подключение".
  /// </summary>
  public interface IConnNetObject
    {
    /// <summary>
    /// Returns an EtConnGroupNet; the RebuildConnNet event carries only EventArgs, so subscribers
    /// get the signal without any details.
    /// </summary>
    EtConnGroupNet BuildConnNet();

    event EventHandler<EventArgs> RebuildConnNet;
    }

  #endregion // Interface: IConnect
  #region IGroupSegment
  public interface IGroupSegment
    {
    string GroupName { get; }
    string SrcName { get; }
    }
  #endregion
  #region ILightCalcService
  public interface ILightCalcService
    {
    /// <summary>
    /// Receives the object type, the command name and an array of object ids in one call, so a
    /// whole set of objects goes in per request.
    /// </summary>
    void CalcLight(WiseObjectType objtype, String cmdname, GlobalId[] objids);
    string CommandName { get; }
    }
  #endregion // ILightCalcService

  #region IPowerCalcObject

  /// <summary>
  /// Интерфейс для объектов, участвующих в расчете электрооборудования.
  /// </summary>
  public interface IPowerCalcObject
    {
    /// <summary>
    /// SetCalculationData takes, and GetPowerCalculation returns, the same EtPowerCalcItem type;
    /// OnRecalculate uses plain EventHandler.
    /// </summary>
    void SetCalculationData(EtPowerCalcItem calcResult);

    EtPowerCalcItem GetPowerCalculation();

    event EventHandler OnRecalculate;
    }

  #endregion // IPowerCalcObject
  #region IPowerCableFiderInfo
  /// <summary>
  /// Informaton about fider distribution (board name and fider group numeric key)
  /// </summary>
  public interface IPowerCableFiderInfo
    {
    /// <summary>
    /// Both values are strings, including the fider group number.
    /// </summary>
    string FiderGroupNumber { get; }
    string BoardLabel { get; }
    }
  #endregion // IPowerCableFiderInfo
  #region IScsCanalDbLinkService
  public interface IScsCanalDbLinkService
    {
    /// <summary>
    /// Applies a database mount system to the given canal and returns nothing.
    /// </summary>
    void SetMountSystem(DbCanalMountSystem mc, ScsCanal canal);
    }
  #endregion // IScsCanalDbLinkService

  #region IAppShellResolver
  public interface IAppShellResolver
    {
    /// <summary>
    /// Every member except AppendMnuCommands is keyed by an ScsShellDistr. This one also receives
    /// the active panel and an incoming ConnectHighlightInfo, and returns a ConnectHighlightInfo.
    /// </summary>
    ConnectHighlightInfo GetHighlightShellInfo(AcadObject activePanel, ConnectHighlightInfo hlArg, ScsShellDistr shell);
    CwColor RoomTextColor(ScsShellDistr shell);
    List<AcadObject> RoomSlavePorts(ScsShellDistr shell);
    void AppendMnuCommands(ContextMnuCommandType menuType);
    }
  #endregion // IAppShellResolver

  #region IScsShell
  public interface IScsShell
    {
    /// <summary>
    /// ShellIndex is settable while Label is read-only.
    /// </summary>
    int ShellIndex { get; set; }
    string Label { get; }
    }
  #endregion // IScsShell

  #region IRoomSlavePortsProvider

  public interface IRoomSlavePortsProvider
    {
    /// <summary>
    /// Same type as the result of IAppShellResolver.RoomSlavePorts, a list of AcadObject.
    /// </summary>
    List<AcadObject> Ports { get; }
    }
  #endregion // IRoomSlavePortsProvider

  #region IPanelColorResolver
  public interface IPanelColorResolver
    {
    /// <summary>
    /// Takes an untyped Object, so each implementer decides which objects it can colour.
    /// </summary>
    CwColor GetColor(Object obj);
    }
  #endregion // IPanelColorResolver
  #region IWcPostObject
  public interface IWcPostObject
    {
    string PostName { get;}
    /// <summary>
    /// PostFloor is settable, while the height is passed through SetUpHeight and has no getter in
    /// this contract.
    /// </summary>
    int PostFloor { get; set; }
    Point3d Position { get;}
    ScsPostType PostType { get; }
    void SetUpHeight(double upHeight);
    }
  #endregion // IWcPostObject
  #region   общие интерфейсы для рассчетных данных

  // Обобщенный интерфейс для результатов расчета электрических нагрузок ---------------
  public interface IPwCalcResult
    {
    /// <summary>
    /// Each quantity has a Normal-suffixed twin except UpperDeltaU and IsDistributionNet; every
    /// member is settable.
    /// </summary>
    double Pinst { get; set; }
    double Pcalc { get; set; }
    double Icalc { get; set; }
    double CosPhi { get; set; }
    double Istart { get; set; }
    double Sa { get; set; }
    double Sb { get; set; }
    double Sc { get; set; }
    double UpperDeltaU { get; set; }
    double PhaseDisbalance { get; set; }
    double PinstNormal { get; set; }
    double PcalcNormal { get; set; }
    double IcalcNormal { get; set; }
    double CosPhiNormal { get; set; }
    double IstartNormal { get; set; }
    double SaNormal { get; set; }
    double SbNormal { get; set; }
    double ScNormal { get; set; }
    double PhaseDisbalanceNormal { get; set; }
    bool IsDistributionNet { get; set; }
    }

  #endregion

  #region интерфейсы для работы с мастер устройствами

  /// <summary>
  /// Интерфейс для объектов, участвующих в группировке по мастер-устройствам.
  /// </summary>
  public interface IBusDevice: IAcadVerticalTrace, IAcadNode, IAcadMasterSlaveObject,
                                IAcadObject, Galmeria.Common.Nets.INode, IItemContainerOwner,
                                INotifyPropertyChanged, IAreaObject, IDbIdProvider
    {
    /// <summary>
    /// Db exposes the database object and IsMasterDevice is read-only; because IBusDevice also
    /// extends IAreaObject, a bus device can be passed to
    /// IBuildingInfoMarkResolver.ProcessAreaObject.
    /// </summary>
    IDbObject Db { get; }
    bool IsMasterDevice { get; }
    }
  #endregion //тнтерфейсы для работы с мастер устройствами

  #region Interface: IGroomingItemProvider
  public interface IGroomingItemProvider
    {
    GroomingItem StructItem { get; }
    }
  #endregion // Interface: IGroomingItemProvider
  #region Interface: IGroomingGroupResolver
  public interface IGroomingGroupResolver
    {
    /// <summary>
    /// Reset takes no arguments; ResolveCableGroup returns a string for one ScsSegmentCable within
    /// a WireSegmentsContainer.
    /// </summary>
    void Reset();
    string ResolveCableGroup(WireSegmentsContainer container, ScsSegmentCable cable);
    /// <summary>
    /// Returns nothing, so any ordering has to be applied to the passed list itself.
    /// </summary>
    void SortGroups(List<GroomingCableGroup> cableGroups);
    }

  #endregion // Interface: IGroomingGroupResolver
  #region ILpmArea
  public interface ILumRoomDataProvider
    {
    ScsLumRoomData LumRoomData { get; }
    }

  /// <summary>
  /// Adds a description, a read-only area height and a settable work-surface height on top of
  /// LumRoomData.
  /// </summary>
  public interface ILpmArea: ILumRoomDataProvider
    {
    string LpmAreaDescription { get; }
    double LpmAreaHeight { get; }
    double WorkSurfaceHeight { get; set; }
    }
  #endregion // ILpmArea
  #region IShellSchemaGenerator
  public interface IShellSchemaGenerator
    {
    void GenerateShellSchema(ScsShellDistr shell);
    }
  #endregion // IShellSchemaGenerator

  #region IShellGroupCreator
  public interface IShellGroupCreator
    {
    void AddConnectionGroup(ScsShellDistr shell);
    }
  #endregion // IShellGroupCreator
  #region IFittingDataObject
  public interface IFittingDataObject
    {
    Int32 DbId { get; set; }
    }
  #endregion //IFittingDataObject
  #region IBuildingInfoMark
  /// <summary>
  /// All mark strings are settable, alongside settable room and floor contour references.
  /// </summary>
  public interface IBuildingInfoMark
    {
    ScsRoomContour RoomObj { get; set; }
    ScsFloorContour FloorObj { get; set; }
    string BuildinkMark { get; set; }
    string FloorMark { get; set; }
    string RoomMark { get; set; }
    string NumberInProjectMark { get; set; }
    string NumberInBuildingMark { get; set; }
    string NumberInFloorMark { get; set; }
    string NumberInRoomMark { get; set; }
    }
  #endregion // IBuildingInfoMark
  #region IBuildingInfoMarkResolver
  public interface IBuildingInfoMarkResolver
    {
    /// <summary>
    /// Returns nothing; the only output channel in the signature is the passed list of
    /// IBuildingInfoMark.
    /// </summary>
    void ProcessAreaObject(IAreaObject obj, List<IBuildingInfoMark> list);
    }
  #endregion // IBuildingInfoMarkResolver
  }
