/*
 * Draws a trapezoid outline centred on the origin from its height and two base widths, optionally
 * with a right angle at the left or right end. Generate rebuilds the geometry from scratch between
 * BeginUpdate and EndUpdate. The "...Prop" setters call Generate only when the value actually
 * changes. The plain [UgoProperty] setters just store the value and do not redraw.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.ComplexElemLib {
  [UgoTypeAttribute(100001, Text = "Трапеция", Version = version, IsVisibleInUgoEditor = false, IsShowInPropPage = false)]
  public class CwElem2DTrapeze : CwElem {
    public const int version = 2;

    private double _height;
    private double _widthTop;
    private double _widthBottom;
    private bool _isRectangular;
    private RectangularCornerEnum _rectangularCorner;

    /// <summary>
    /// These defaults give a 10 by 10 square.
    /// </summary>
    public CwElem2DTrapeze() {
      _widthBottom = 10;
      _widthTop = 10;
      _height = 10;
    }

    /// <summary>
    /// Points run bottom-left, bottom-right, then the right top point and the left top point, so
    /// the polygon never crosses itself.
    /// </summary>
    public override void Generate() {
      try {
        BeginUpdate();
        // Clear drops the previous outline so repeated calls don't stack polygons.
        Clear();
        var pnts =
          new List<Point3d>
            {
              new Point3d(-WidthBottom/2, -Height/2, 0),
              new Point3d(WidthBottom/2, -Height/2, 0)
            };
        // Right-angled case: one top corner sits straight above a bottom corner and the other lies
        // WidthTop away along the top. With WidthBottom 10, WidthTop 6, Height 4 and LEFT the
        // points are (-5,-2), (5,-2), (1,2), (-5,2).
        if(IsRectangular) {
          if(RectangularCorner == RectangularCornerEnum.LEFT) {
            var leftTop = new Point3d(-WidthBottom/2, Height/2, 0);
            pnts.Add(new Point3d(leftTop.X + WidthTop, leftTop.Y, 0));
            pnts.Add(leftTop);
          }
          else {
            // RIGHT mirrors this: (5,2) above the bottom-right corner, then (-1,2) for the same
            // sizes.
            var rightTop = new Point3d(WidthBottom/2, Height/2, 0);
            pnts.Add(rightTop);
            pnts.Add(new Point3d(rightTop.X - WidthTop, rightTop.Y, 0));
          }
        }
        else {
          // Symmetric case with the top base centred: WidthTop 6 and Height 4 give (3,2) and
          // (-3,2).
          pnts.Add(new Point3d(WidthTop/2, Height/2, 0));
          pnts.Add(new Point3d(-WidthTop/2, Height/2, 0));
        }
        AddPolygonToElem(pnts);
      }
      finally {
        // Runs even if building the geometry throws, so each BeginUpdate is matched by an
        // EndUpdate.
        EndUpdate();
      }
    }

    [UgoProperty]
    public double Height {
      get {
        return _height;
      }
      set {
        _height = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Высота")]
    public double HeightProp {
      get {
        return _height;
      }
      set {
        // An equal value returns early so no redundant rebuild happens.
        if(_height == value)
          return;
        _height = value;
        Generate();
      }
    }

    [UgoProperty]
    public double WidthTop {
      get {
        return _widthTop;
      }
      set {
        _widthTop = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Ширина верхнего основания")]
    public double WidthTopProp {
      get {
        return _widthTop;
      }
      set {
        if(_widthTop == value)
          return;
        _widthTop = value;
        Generate();
      }
    }

    [UgoProperty]
    public double WidthBottom {
      get {
        return _widthBottom;
      }
      set {
        _widthBottom = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Ширина нижнего основания")]
    public double WidthBottomProp {
      get {
        return _widthBottom;
      }
      set {
        if(_widthBottom == value)
          return;
        _widthBottom = value;
        Generate();
      }
    }

    [UgoProperty]
    public bool IsRectangular {
      get {
        return _isRectangular;
      }
      set {
        _isRectangular = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Прямоугольная")]
    public bool IsRectangularProp {
      get {
        return _isRectangular;
      }
      set {
        if(_isRectangular == value)
          return;
        _isRectangular = value;
        Generate();
      }
    }

    [UgoProperty]
    public RectangularCornerEnum RectangularCorner {
      get {
        return _rectangularCorner;
      }
      set {
        _rectangularCorner = value;
      }
    }

    [Galmeria.Reflection.Enum(RectangularCornerEnum.LEFT, "Левый", RectangularCornerEnum.RIGHT, "Правый")]
    public enum RectangularCornerEnum {
      LEFT,
      RIGHT
    }

    /// <summary>
    /// Shown only while IsRectangular is true.
    /// </summary>
    [DynamicPropertyFilter("IsRectangular", "True", "Да")]
    [Galmeria.Reflection.Property(Text = "Прямой угол")]
    public RectangularCornerEnum RectangularCornerProp {
      get {
        return _rectangularCorner;
      }
      set {
        if(_rectangularCorner == value)
          return;
        _rectangularCorner = value;
        Generate();
      }
    }
  }
}
