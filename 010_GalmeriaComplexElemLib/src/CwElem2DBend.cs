/*
 * Flat bend element: CwElemBendBase with is3D false, hidden from the UGO editor and the property
 * page by its attribute.
 */
using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.ComplexElemLib {
  [UgoTypeAttribute(100004, Text = "Угол", Version = version, IsVisibleInUgoEditor = false, IsShowInPropPage = false)]
  public class CwElem2DBend : CwElemBendBase {
    public const int version = 2;

    public CwElem2DBend()
      : base(false) {
    }

  }
}
