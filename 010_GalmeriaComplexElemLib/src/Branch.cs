/*
 * Holds one arm's length, width, height, radius and angle for a star-type owner. Each dimension
 * has two accessors: a plain [UgoProperty] one that only stores the field, and a "...Prop" one for
 * the property page that also calls InvokeChanged, which passes the change to the owner's
 * ItemChanged when ListOwner is set. IsCircle and Is3D are read from the owner and are false when
 * there is no owner. They decide which property-page entries are shown, and IsCircle makes Width
 * and Height report the diameter.
 */
using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.ComplexElemLib {
  [UgoType(100006, Text = "Branch", Version = version, IsDo = true)]
  public class Branch : ListWithOwnerItem<CwElemStarBase> {
    public const int version = 0;

    public Branch() {
    }

    private double _lenght = 100;
    private double _width = 10;
    private double _height = 10;
    private double _radius = 10;
    /// <summary>
    /// Stored in radians; AngleProp converts to and from degrees.
    /// </summary>
    private double _angle;

    [UgoProperty]
    public double Angle {
      get {
        return _angle;
      }
      set {
        _angle = value;
      }
    }

    /// <summary>
    /// Degree view of _angle: setting 90 stores PI/2, and a stored PI/2 reads back as 90.
    /// </summary>
    [Galmeria.Reflection.Property(Text = "Угол")]
    public double AngleProp {
      get {
        return _angle * 180.0 / System.Math.PI;
      }
      set {
        _angle = System.Math.PI * value / 180.0;
        InvokeChanged();
      }
    }

    [UgoProperty]
    public double Lenght {
      get {
        return _lenght;
      }
      set {
        _lenght = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Длина")]
    public double LenghtProp {
      get {
        return _lenght;
      }
      set {
        _lenght = value;
        InvokeChanged();
      }
    }

    /// <summary>
    /// For a circular owner this reports 2*Radius (radius 10 gives 20) and ignores _width, though
    /// the setter still stores the value.
    /// </summary>
    [UgoProperty]
    public double Width {
      get {
        if(IsCircle)
          return Radius * 2;
        return _width;
      }
      set {
        _width = value;
      }
    }

    /// <summary>
    /// Unlike Width, this returns the stored _width even for a circular owner; the filter hides it
    /// in that case.
    /// </summary>
    [DynamicPropertyFilter("IsCircle", "False")]
    [Galmeria.Reflection.Property(Text = "Ширина")]
    public double WidthProp {
      get {
        return _width;
      }
      set {
        _width = value;
        InvokeChanged();
      }
    }

    [UgoProperty]
    public double Height {
      get {
        if(IsCircle)
          return Radius * 2;
        return _height;
      }
      set {
        { _height = value; }
      }
    }

    [Galmeria.Reflection.Property(Text = "Высота")]
    [DynamicPropertyFilter("Is3D", "True")]
    [DynamicPropertyFilter("IsCircle", "False")]
    public double HeightProp {
      get {
        return _height;
      }
      set {
        _height = value;
        InvokeChanged();
      }
    }

    [UgoProperty]
    public double Radius {
      get {
        return _radius;
      }
      set {
        _radius = value;
      }
    }

    [DynamicPropertyFilter("IsCircle", "True")]
    [Galmeria.Reflection.Property(Text = "Радиус")]
    public double RadiusProp {
      get {
        return Radius;
      }
      set {
        Radius = value;
        InvokeChanged();
      }
    }

    [Galmeria.Reflection.Property(Visible = false)]
    public bool IsCircle
    {
      get
      {
        if (ListOwner == null)
          return false;
 
        return ListOwner.IsCircle;
      }
    }

    [Galmeria.Reflection.Property(Visible = false)]
    public bool Is3D
    {
      get
      {
        if (ListOwner == null)
          return false;

        return ListOwner.Is3D;
      }
    }

    /// <summary>
    /// With no owner the change is reported nowhere.
    /// </summary>
    public override void InvokeChanged()
    {
      if (ListOwner != null)
        ListOwner.ItemChanged(this);
    }
  }
}
