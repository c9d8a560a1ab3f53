/*
 * Declares the contracts that Acad-side objects implement. These cover a tree-shaped object model
 * with parents, children, titles, saving and change notification, plus net nodes, traces and
 * joints that double as path-search joints and segments. They also cover area contours, canal
 * geometry and canal data, and far links between vertical traces, along with small provider
 * interfaces for note types, lifting pipes and trunk data. IAcadObject is the base most others
 * build on. Several interfaces re-list base interfaces they already inherit, which adds no
 * members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Common.Nets;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tree;

namespace Galmeria.Acad {

  public interface IAcadObject : Galmeria.Common.Nets.INode, IItemContainerOwner, INotifyPropertyChanged {
    List<T> GetChildren<T>(Type objType) where T : class;
    T GetChild<T>(Type objType) where T : class;
    AcadNet Net { get; }

    /// <summary>
    /// UgoProperty with no PrpType set takes the attribute's default type. CopyUgoDataService
    /// copies a property only when its type is ASCII, NOTE_TITLE, LIST, JMP_LIST, ASCII_JMP or JMP.
    /// </summary>
    [NoteField(Text = "Титульное имя. Обозначение.[Выноска]")]
    [UgoProperty]
    string TitleName { get; set; }

    Enum Image { get; }
    GlobalId AcId { get; set; }

    /// <summary>
    /// Collection is not among the property types CopyUgoDataService switches on, so ContentList is
    /// never copied by it.
    /// </summary>
    [UgoProperty(PrpType = PropertyType.Collection)]
    ObservableCollectionAcadObject ContentList { get; }

    IAcadObject ParentObject { get; }

    [NoteField(Text = "Главный объект")]
    IAcadObject MainAcadNodeOwner { get; }

    IAcadObject MainOwner { get; }
    void SaveMe();
    void AddChild(IAcadObject child);
    void Modify();
    void Delete();
    string GetFullTitleName(string separator);
    void OnObjectStructChanged();
    IAcadObject GetParentOfType(Type type);
    void Save();
    void OnObjectChanged();
    void RemoveChild(IAcadObject child);
    void UpChild(IAcadObject child);
    void DownChild(IAcadObject child);
  }

  public interface IAcadNode : IAcadMasterSlaveObject, IAcadObject, Galmeria.Common.Nets.INode, IItemContainerOwner, INotifyPropertyChanged, IAreaObject {
    GlobalId UgoId { get; }
    string GetTooltipString();
    void Rotate(double angle, Point3d rotAxe);
  }

  public interface IAcadVerticalTrace : IAcadNode, IAcadMasterSlaveObject, IAcadObject, Galmeria.Common.Nets.INode, IItemContainerOwner, INotifyPropertyChanged, IAreaObject {
    Point3d Position { get; set; }
  }

  public interface IAcadTrace {
    AcadNetTrunkLine TrunkLine { get; set; }
    List<AcadTraceVirtual> VirtualTraces { get; }
    double Length { get; set; }
    double AcadUnitSize { get; set; }
    bool IsTrunk { get; set; }
    bool IsCurved { get; }
    Point3d GetDirection(int cpId);
    Point3d[] GetVertices(int fCpInd, int sCpInd);
    void ClearTraces();
    AcadTraceVirtual AddTrace();
  }

  /// <summary>
  /// IAreaContour and IAreaObject reference each other: an area object lists its contours, and a
  /// contour lists area objects.
  /// </summary>
  public interface IAreaContour {
    List<IAreaObject> AreaObjects { get; }
    List<Point3d> CurvePnts { get; }
    bool IsAreaObjectContainer { get; }
  }

  public interface IAreaObject {
    List<IAreaContour> AreaContours { get; }
    Point3d AreaPosition { get; }
    bool IsPosition { get; }
  }

  /// <summary>
  /// CanalGeomW, CanalGeomH and CanalGeomD are all exposed whatever CanalGeomShape is.
  /// CanalGeomShape is NO, CIRCLE, RECT or PROFILE.
  /// </summary>
  public interface ICanalGeomProvider {
    CanalShape CanalGeomShape { get; }
    double CanalGeomW { get; }
    double CanalGeomH { get; }
    double CanalGeomD { get; }
    double RotationAxe { get; }
  }

  public interface ICanalObject {
    [NoteField(Text = "Имя канала [Выноска]")]
    string DbCanalName { get; }
    double Height { get; set; }
  }

  public interface IDbUtilityUnitTypeProvider {
    string UtilityUnitType { get; }
  }

  public interface IDynamicStructure {
    void UpdateStructure();
  }

  /// <summary>
  /// getFarLinks returns AcadFarLink items, each holding an object reference, an isUp flag and a
  /// display name.
  /// </summary>
  public interface IFarLinkObject {
    string FarLinkName { get; }
    List<AcadFarLink> getFarLinks();
    void RemoveLinkToObject(IAcadObject refObj);
  }

  /// <summary>
  /// Extends IDijkstraJoint so a joint can take part in path search. AcadNetSelectIterator collects
  /// nodes of this type during a walk.
  /// </summary>
  public interface IJointObject : IDijkstraJoint {
    Point3d Position { get; set; }
    AcadObject[] getNestedObjects();
  }

  public interface ILiftingPipeProvider {
    List<AcadLiftingPost> GetLiftingPipes(AcadNet net);
  }

  public interface INoteTypeProvider {
    NoteTypeEnum getUserNoteType();
  }

  public interface IRealCanal {
    ItemContainer Container { get; }
    string TitleName { get; set; }
    string CabelCanalName { get; set; }
    double Height { get; set; }
    int DbId { get; set; }
    bool IsPrototype { get; set; }
    void Save();
  }

  public interface ISpecRootComlex {
    bool IsUseSubNodesInSpec { get; }
  }

  public interface ITraceObject {
    List<ICanalObject> CanalList { get; }
    double Length { get; set; }
  }

  /// <summary>
  /// Extends IDijkstraSegment, so a trace segment is an edge for the same path search that
  /// IJointObject joints serve.
  /// </summary>
  public interface ITraceSegment : IDijkstraSegment {
    AcadObject RealTrace { get; }
    bool IsLeafObjectSegment { get; }
    AcadTraceGeoms TraceGeoms { get; }
  }

  /// <summary>
  /// Up and down members come in pairs (IsFixedUp and IsFixedDown, UpHeight and DownHeight).
  /// IsFarLinked and GetFarLink take a bool that picks the level, as AcadFarLink.isUp does.
  /// GetJoint takes an AcadJointType of UP, DOWN or MIDLE.
  /// </summary>
  public interface ITraceVertical : ITraceObject {
    bool IsVertical { get; }
    bool IsFixedDown { get; }
    bool IsFixedUp { get; }
    bool IsVerticalObject { get; }
    bool IsMultiJoint { get; }
    double ObjectHeight { get; set; }
    double UpHeight { get; set; }
    double DownHeight { get; set; }
    string TraceName { get; set; }
    void ClearJoints();
    void ClearTraces();
    AcadJointVirtual AddJoint();
    AcadTraceVirtual AddTrace();
    List<AcadJointVirtual> VirtualJoints { get; }
    List<AcadTraceVirtual> VirtualTraces { get; }
    bool IsFarLinked(bool isUpLevel);
    ITraceVertical GetFarLink(bool isUpLevel);
    AcadJointVirtual GetJoint(AcadJointType jT);
    bool IsFarLinkAbstract { get; }
  }

  public interface ITrunkObject {
    bool IsTrunkObject { get; set; }
    string TrunkName { get; set; }
  }

  /// <summary>
  /// Internal, so only code in this assembly can reach it.
  /// </summary>
  internal interface IUgoRepository {
    List<CatalogItem> Roots { get; }
    void Reload();
    void RegenTree();
  }
}
