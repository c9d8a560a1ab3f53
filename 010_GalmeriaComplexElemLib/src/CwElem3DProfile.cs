/*
 * 3D rectangular straight section: CwElemStraightSectionBase with is3D true, with CanBeSmothed
 * turned off in the constructor.
 */
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib {
  [UgoTypeAttribute(100009, Text = "Прямоугольный профиль", Version = version, IsVisibleInUgoEditor = false)]
  public class CwElem3DProfile : CwElemStraightSectionBase {
    public const int version = 2;
    public CwElem3DProfile()
      : base(true) {
      CanBeSmothed = false;
    }

  }
}
