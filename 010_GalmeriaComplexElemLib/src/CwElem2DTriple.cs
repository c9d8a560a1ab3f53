/*
 * Flat tee: CwElemTripleBase with is3D false, so it starts with the three default branches and a
 * non-circular section.
 */
using System;
using Galmeria.Acad;
using Galmeria.Reflection;

namespace Galmeria.ComplexElemLib {
  [UgoTypeAttribute(100002, Text = "Тройник", Version = version, IsVisibleInUgoEditor = false, IsShowInPropPage = false)]
  public class CwElem2DTriple : CwElemTripleBase {
    public const int version = 2;
    public CwElem2DTriple()
      : base(false) {
    }
  }
}
