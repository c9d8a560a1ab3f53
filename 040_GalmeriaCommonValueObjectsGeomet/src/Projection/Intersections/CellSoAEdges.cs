/*
 * Copies a chosen subset of projected edges into separate coordinate arrays so they can be read in
 * SIMD-width chunks. Each array's length is rounded up to a multiple of the vector width, the tail
 * is filled with copies of the last real edge, and GlobalIndices maps every slot back to its
 * position in the full edge list.
 */
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

internal sealed class CellSoAEdges
{
  public readonly Single[] StartX;
  public readonly Single[] StartY;
  public readonly Single[] EndX;
  public readonly Single[] EndY;
  public readonly Int32[] GlobalIndices;

  /// <summary>
  /// This is the padded length, not the number of real edges, so callers see the duplicated tail
  /// slots too.
  /// </summary>
  public Int32 Count => GlobalIndices.Length;

  public CellSoAEdges(List<Int32> indices, ReadOnlyList<ProjectedEdge> edges)
  {
    var count = indices.Count;
    var vectorSize = Avx.IsSupported ? Vector256<Single>.Count : Vector<Single>.Count;
    // Rounds up to a whole number of vectors: 5 edges with width 8 give (5 + 7) / 8 * 8 = 8, and 0
    // edges give 0.
    var paddedCount = (count + vectorSize - 1) / vectorSize * vectorSize;

    StartX = new Single[paddedCount];
    StartY = new Single[paddedCount];
    EndX = new Single[paddedCount];
    EndY = new Single[paddedCount];
    GlobalIndices = new Int32[paddedCount];

    // Pack only real data
    for(var i = 0; i < count; i++)
    {
      var globalIdx = indices[i];
      StartX[i] = edges[globalIdx].Start.X;
      StartY[i] = edges[globalIdx].Start.Y;
      EndX[i] = edges[globalIdx].End.X;
      EndY[i] = edges[globalIdx].End.Y;
      GlobalIndices[i] = globalIdx;
    }

    // Pad with duplicates of last element
    if(count > 0)
    {
      var lastIdx = count - 1;
      for(var i = count; i < paddedCount; i++)
      {
        StartX[i] = StartX[lastIdx];
        StartY[i] = StartY[lastIdx];
        EndX[i] = EndX[lastIdx];
        EndY[i] = EndY[lastIdx];
        GlobalIndices[i] = GlobalIndices[lastIdx];
      }
    }
  }
}
