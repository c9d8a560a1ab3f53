/*
 * A three-branch star used as a tee. Branches 0 and 2 form the main run and branch 1 is the side
 * branch; the constructor creates them with angles 0, PI and PI/2. The "...Prop" members write
 * through the branches' Prop accessors, so each write reaches the owner via Branch.InvokeChanged.
 * The plain members write raw branch values with no notification. Main length is split evenly
 * between the two halves, and main width, main height and radius are copied to every branch they
 * cover.
 */
using System;
using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.ComplexElemLib {
  public class CwElemTripleBase : CwElemStarBase {
    public const int version = 2;
    protected CwElemTripleBase(bool is3D, bool isCircle)
      : base(is3D, isCircle) {
      // Runs after the base constructor, so the three branches exist before any index accessor is
      // used.
      CreateDefault();
    }

    protected CwElemTripleBase(bool is3D)
      : this(is3D, false) {
    }

    /// <summary>
    /// Indices 0, 2 and 1 follow CreateDefault: the left half points along angle 0, the right half
    /// along PI, and the side branch along PI/2.
    /// </summary>
    public Branch MainLeftBranch {
      get {
        return Branches[0];
      }
    }

    public Branch MainRightBranch {
      get {
        return Branches[2];
      }
    }

    public Branch Branch
    {
      get
      {
        return Branches[1];
      }
    }
    

    /// <summary>
    /// Total main length is the sum of both halves: setting 300 gives each half 150, and the owner
    /// is notified once per half.
    /// </summary>
    [Galmeria.Reflection.Property(Text = "Длина основной ветки")]
    public double LenthProp {
      get {
        return MainLeftBranch.LenghtProp + MainRightBranch.LenghtProp;
      }
      set {
        if(LenthProp == value)
          return;
        MainRightBranch.LenghtProp = MainLeftBranch.LenghtProp = value / 2;
      }
    }

    [DynamicPropertyFilter("IsCircle", "False")]
    [Galmeria.Reflection.Property(Text = "Ширина основной ветки")]
    public double MainWidthProp {
      // Reads only the right half, since the setter keeps both halves equal.
      get {
        return MainRightBranch.WidthProp;
      }
      set {
        if(MainWidth == value)
          return;
        MainRightBranch.WidthProp = MainLeftBranch.WidthProp = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Высота основной ветки")]
    [DynamicPropertyFilter("Is3D", "True")]
    [DynamicPropertyFilter("IsCircle", "False")]
    public double MainHeightProp {
      get {
        return MainRightBranch.HeightProp;
      }
      set {
        if(MainHeight == value)
          return;
        MainRightBranch.HeightProp = MainLeftBranch.HeightProp = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Длина отходящей ветки")]
    public double BranchLenthProp {
      get {
        return this.Branch.LenghtProp;
      }
      set {
        if(BranchLenthProp == value)
          return;
        this.Branch.LenghtProp = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Ширина отходящей ветки")]
    [DynamicPropertyFilter("IsCircle", "False")]
    public double BranchWidthProp {
      get {
        return this.Branch.WidthProp;
      }
      set {
        if(BranchWidth == value)
          return;
        this.Branch.WidthProp = value;
      }
    }

    [DynamicPropertyFilter("IsCircle", "False")]
    [Galmeria.Reflection.Property(Text = "Высота отходящей ветки")]
    [DynamicPropertyFilter("Is3D", "True")]
    public double BranchHeightProp {
      get {
        return this.Branch.HeightProp;
      }
      set {
        if(BranchHeight == value)
          return;
        this.Branch.HeightProp = value;
      }
    }

    [DynamicPropertyFilter("IsCircle", "True")]
    [Galmeria.Reflection.Property(Text = "Радиус")]
    public double RadiusProp {
      get {
        return this.Branch.RadiusProp;
      }
      set {
        // One radius for the whole tee: the chained assignment sets the left half first, then the
        // right half, then the side branch.
        this.Branch.RadiusProp = MainRightBranch.RadiusProp = MainLeftBranch.RadiusProp = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Угол")]
    public double AngleProp {
      get {
        return this.Branch.AngleProp;
      }
      set {
        // Clamped to 1..179 degrees: 200 stores 179 and 0 stores 1.
        if(this.Branch.AngleProp == value) return;
        if(value > 179)
        {
          this.Branch.AngleProp = 179;
          return;
        }
        if(value < 1)
        {
          this.Branch.AngleProp = 1;
          return;
        }
        this.Branch.AngleProp = value;
      }
    }

    /// <summary>
    /// Plain counterpart of LenthProp: both halves get value/2 without InvokeChanged, so the owner
    /// is not told.
    /// </summary>
    public double Lenth {
      get {
        return MainLeftBranch.Lenght + MainRightBranch.Lenght;
      }
      set {
        if(Lenth == value)
          return;
        MainRightBranch.Lenght = MainLeftBranch.Lenght = value / 2;
      }
    }

    public double MainWidth {
      get {
        return MainRightBranch.Width;
      }
      set {
        if(MainWidth == value)
          return;
        MainRightBranch.Width = MainLeftBranch.Width = value;
      }
    }

    public double MainHeight {
      get {
        return MainRightBranch.Height;
      }
      set {
        if(MainHeight == value)
          return;
        MainRightBranch.Height = MainLeftBranch.Height = value;
      }
    }

    public double BranchLenth {
      get {
        return this.Branch.Lenght;
      }
      set {
        if(BranchLenth == value)
          return;
        this.Branch.Lenght = value;
      }
    }

    public double BranchWidth {
      get {
        return this.Branch.Width;
      }
      set {
        if(BranchWidth == value)
          return;
        this.Branch.Width = value;
      }
    }

    public double BranchHeight {
      get {
        return this.Branch.Height;
      }
      set {
        if(BranchHeight == value)
          return;
        this.Branch.Height = value;
      }
    }

    /// <summary>
    /// Copies the radius to all three branches, without notifying the owner.
    /// </summary>
    public double Radius {
      get {
        return this.Branch.Radius;
      }
      set {
        this.Branch.Radius = MainRightBranch.Radius = MainLeftBranch.Radius = value;
      }
    }

    public double Angle {
      get {
        return this.Branch.Angle;
      }
      // Compared in radians from Branch.Angle and clamped to 1..179 degrees expressed in radians,
      // the same limits as the degree property.
      set {
        if(this.Branch.Angle == value) return;
        if(value > 179 * Math.PI / 180)
        {
          this.Branch.Angle = 179 * Math.PI / 180;
          return;
        }
        if(value < Math.PI / 180)
        {
          this.Branch.Angle = Math.PI / 180;
          return;
        }
        this.Branch.Angle = value;
      }
    }

    /// <summary>
    /// Creates three branches and aims them left (0), right (PI) and sideways (PI/2) to form a T.
    /// </summary>
    private void CreateDefault() {
      SetBranchCount(3);
      MainLeftBranch.Angle = 0;
      MainRightBranch.Angle = Math.PI;
      this.Branch.Angle = Math.PI / 2;
    }

  }
}
