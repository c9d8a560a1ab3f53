/*
 * 3D star on CwElemStarBase with is3D true. It labels BranchCount for the property page and
 * exposes the branch list for editing; unlike the flat star, it is not hidden from the property
 * page.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib {
  [UgoTypeAttribute(100007, Text = "Звезда", Version = version, IsVisibleInUgoEditor = false)]
  public class CwElem3DStar : CwElemStarBase {
    public const int version = 2;
    public CwElem3DStar()
      : base(true) {
    }

    [Galmeria.Reflection.Property(Text = "Количество ветвей")]
    public override int BranchCount
    {
      get
      {
        return base.BranchCount;
      }
      set
      {
        base.BranchCount = value;
      }
    }

    [Galmeria.Reflection.Property(Text = "Ветви")]
    public IList<Branch> BranchesProp
    {
      get
      {
        return Branches;
      }
    }
  }
}
