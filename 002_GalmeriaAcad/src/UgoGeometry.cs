/*
 * Declares geometry contracts: a 3D box size, view parts drawn through a wrapper, layer providers,
 * height recalculation and 3D orientation.
 */
using System.Collections.Generic;

namespace Galmeria.Acad {
  public interface ICad3dBox {
    Point3d BoxSize { get; }
    bool IsBoxDefined { get; }
  }

  /// <summary>
  /// SetViewPart receives the same wrapper type that AcadDotField opens around its entity, so a
  /// view part writes itself through it.
  /// </summary>
  public interface IViewPart {
    string LayerName { get; set; }
    void SetViewPart(IWsWoWrapper woWrap);
  }

  public interface I3DViewPartsObject {
    List<IViewPart> Get3DViews();
    bool Show2DUgo { get; }
  }

  public interface I3DLayerProvider {
    string LayerName { get; }
  }

  public interface I3DRecalcHeightObject {
    Point3d Position { get; }
    double MountingHeight { get; }
    void RecalcHeight();
  }

  public interface I3dGenOrientation {
    double Alpha { get; }
    double Beta { get; }
    double Gamma { get; }
    bool IsLongAxe { get; }
    bool IsPerpAxe { get; }
    Point3d DefaultAxe { get; }
  }
}
