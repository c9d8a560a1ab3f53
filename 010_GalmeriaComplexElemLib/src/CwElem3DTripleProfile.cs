/*
 * 3D tee with a non-circular section: CwElemTripleBase with is3D true and isCircle false.
 */
using System;
using Galmeria.Acad;
 

namespace Galmeria.ComplexElemLib
{
  [UgoType(100015, Text = "Тройник", Version = version, IsVisibleInUgoEditor = false)]
  public class CwElem3DTripleProfile : CwElemTripleBase
  {
    public const int version = 2;
    public CwElem3DTripleProfile()
      : base(true)
    {
    }
  }
}
