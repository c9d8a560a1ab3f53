/*
 * Flat star element on CwElemStarBase with is3D false. It overrides BranchCount only to give it a
 * property-page label, and it exposes the branch list so each Branch's own dimension properties
 * can be edited.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib {
  [UgoTypeAttribute(100005, Text = "Звезда", Version = version, IsVisibleInUgoEditor = false, IsShowInPropPage = false)]
  public class CwElem2DStar : CwElemStarBase {
    public const int version = 2;

    public CwElem2DStar()
      : base(false) {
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
