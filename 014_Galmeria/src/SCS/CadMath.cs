using System;

namespace Galmeria.SCS
{
  /// <summary>
  /// The angles of the three-phase vectors: phase B lies 2π/3 and phase C 4π/3 from phase A.
  /// </summary>
  internal static class CadMath
  {
    public const double PI23 = 2 * Math.PI / 3;

    public const double PI43 = 4 * Math.PI / 3;
  }
}
