/*
 * Converts between a flat run of interpolation points and three-point arc segments that share
 * endpoints, and reduces degenerate segments to straight lines.
 */
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Axes;

public static class InterpolationPointExtensions
{
   public static IEnumerable<(Position3D begin, Position3D middle, Position3D end)> GetArcSegments(this IEnumerable<Position3D> source)
   {
      Guard.ThrowIf.Argument.IsNull(source);

      using var enumerator = source.GetEnumerator();

      if (!enumerator.MoveNext())
      {
         yield break;
      }

      // Each segment's end becomes the next segment's begin, so p0..p4 yields (p0,p1,p2) and
      // (p2,p3,p4), while zero or one point yields nothing.
      for (Position3D begin = enumerator.Current; enumerator.MoveNext();)
      {
         Position3D middle = enumerator.Current;

         // A trailing point without a partner is repeated as the end, so p0..p3 gives (p0,p1,p2)
         // then (p2,p3,p3).
         Position3D end = enumerator.MoveNext() ? enumerator.Current : middle;

         yield return (begin, middle, end);

         begin = end;
      }
   }

   internal static IEnumerable<Position3D> GetAnchorPoints(this IEnumerable<(Position3D begin, Position3D middle, Position3D end)> source)
   {
      Guard.ThrowIf.Argument.IsNull(source);

      return source.SelectMany(DeconstructTuple);
   }

   private static IEnumerable<Position3D> DeconstructTuple((Position3D begin, Position3D middle, Position3D end) segment, int i)
   {
      // Only the first segment emits its begin, because later begins repeat the previous end, so
      // flattening (p0,p1,p2),(p2,p3,p4) gives p0..p4.
      if (i == 0)
      {
         yield return segment.begin;
      }

      yield return segment.middle;

      yield return segment.end;
   }

   internal static bool TryOmitPointToLine(this (Position3D, Position3D, Position3D) segment,
      out (Position3D, Position3D) line)
   {
      if (segment.Item1.Equals(segment.Item2, Meter.Epsilon))
      {
         line = (segment.Item1, segment.Item3);
         return true;
      }

      if (segment.Item1.Equals(segment.Item3, Meter.Epsilon))
      {
         line = (segment.Item2, segment.Item3);
         return true;
      }

      // This pair is compared with the Equals overload that takes no tolerance, unlike the two
      // checks above.
      if (segment.Item2.Equals(segment.Item3))
      {
         line = (segment.Item1, segment.Item3);
         return true;
      }

      line = default;

      return false;
   }
}
