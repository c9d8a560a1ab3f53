/*
 * 3D X-shaped joint: CwElemCrossBase with is3D true; this class adds only a version constant and
 * that constructor flag.
 */
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib
{
  [UgoTypeAttribute(100012, Text = "X-образное соеденение", Version = version, IsVisibleInUgoEditor = false, IsShowInPropPage = false)]
  public class CwElem3DCrossProfile : CwElemCrossBase
  {
    public const int version = 2;
    public CwElem3DCrossProfile()
      : base(true)
    {
    }
  }
}
