/*
 * Declares contracts for structure editing flags, net leaf and case flags, 3D generation data, and
 * context-menu command providers.
 */
using System;
using Galmeria.Common.Nets;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;

namespace Galmeria.Acad {
  public interface IStructureCompose {
    bool IsCanAddToObj { get; }
    bool IsCanRemoveObj { get; }
    bool IsCanUpObj { get; }
    bool IsCanDownObj { get; }
  }

  public interface INetObject {
    bool IsLeafObject { get; }
    bool IsCaseObject { get; }
  }

  /// <summary>
  /// InsertPointType uses InsertPoint3dGenType, whose UP, MIDDLE and DOWN numbering differs from
  /// AcadJointType.
  /// </summary>
  public interface I3dGenElement {
    Point3d Position { get; }
    double MountingHeight { get; }
    double AcadUnitSize { get; }
    String Tooltip { get; }
    Point3d GetUgoRotation();
    InsertPoint3dGenType InsertPointType { get; }
  }


  /// <summary>
  /// The menu type passed in is COMMON or SERVICE from ContextMnuCommandType.
  /// </summary>
  public interface IObjectContextMnuCommandProvider {
    void AppendMnuCommands(ContextMnuCommandType menuType);
  }
}
