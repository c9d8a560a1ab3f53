/*
 * 3D tube section: CwElemStraightSectionBase given true for both constructor flags, with
 * CanBeSmothed turned off.
 */
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib {
  [UgoTypeAttribute(100008, Text = "Труба", Version = version, IsVisibleInUgoEditor = false)]
  public class CwElem3DTube : CwElemStraightSectionBase {
    public const int version = 2;
    public CwElem3DTube()
      : base(true, true) {
      CanBeSmothed = false;
    }

  }
}
