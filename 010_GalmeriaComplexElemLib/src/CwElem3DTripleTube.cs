/*
 * 3D tee with a circular section: CwElemTripleBase with both is3D and isCircle true.
 */
using System;
using Galmeria.Acad;


namespace Galmeria.ComplexElemLib
{
  [UgoType(100014, Text = "Тройник", Version = version, IsVisibleInUgoEditor = false)]
  public class CwElem3DTripleTube: CwElemTripleBase
  {
    public const int version = 2;

    public CwElem3DTripleTube() : base(true, true)
    {
    }
  }
}
