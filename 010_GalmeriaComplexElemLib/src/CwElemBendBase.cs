using System;

namespace Galmeria.ComplexElemLib
{
    /// <summary>
    /// A bend: two branches from the centre, the main one (Branches[0]) and the turned one (Branches[1]), at a right
    /// angle by default. The trace generator sets their lengths and angles.
    /// </summary>
    public class CwElemBendBase : CwElemStarBase
    {
        public const int version = 2;

        protected CwElemBendBase(bool is3D, bool isCircle)
            : base(is3D, isCircle)
        {
            SetBranchCount(2);
            MainBranch.Angle = 0;
            Branch.Angle = Math.PI / 2;
        }

        protected CwElemBendBase(bool is3D)
            : this(is3D, false)
        {
        }

        public Branch MainBranch
        {
            get { return Branches[0]; }
        }

        public Branch Branch
        {
            get { return Branches[1]; }
        }

        public double Lenth
        {
            get { return MainBranch.Lenght; }
            set { MainBranch.Lenght = value; }
        }

        public double BranchLenth
        {
            get { return Branch.Lenght; }
            set { Branch.Lenght = value; }
        }
    }

    /// <summary>
    /// A straight piece of a tube or profile: two opposite branches from its centre; Lenght is the whole length, split
    /// evenly between them.
    /// </summary>
    public class CwElemStraightSectionBase : CwElemStarBase
    {
        public const int version = 2;

        protected CwElemStraightSectionBase(bool is3D, bool isCircle)
            : base(is3D, isCircle)
        {
            SetBranchCount(2);
            Branches[0].Angle = 0;
            Branches[1].Angle = Math.PI;
        }

        protected CwElemStraightSectionBase(bool is3D)
            : this(is3D, false)
        {
        }

        public double Lenght
        {
            get { return Branches[0].Lenght + Branches[1].Lenght; }
            set { Branches[0].Lenght = Branches[1].Lenght = value / 2; }
        }
    }

    /// <summary>
    /// A cross: four branches from the centre, a right angle apart.
    /// </summary>
    public class CwElemCrossBase : CwElemStarBase
    {
        public const int version = 2;

        protected CwElemCrossBase(bool is3D, bool isCircle)
            : base(is3D, isCircle)
        {
            SetBranchCount(4);
            for (int i = 0; i < 4; i++)
                Branches[i].Angle = i * Math.PI / 2;
        }

        protected CwElemCrossBase(bool is3D)
            : this(is3D, false)
        {
        }
    }
}
