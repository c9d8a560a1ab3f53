/*
 * Copies the edges picked by a list of indices into four parallel coordinate arrays plus their
 * source indices, for vector processing. Array length is rounded up to whole vector widths,
 * 256-bit when AVX is available, and the tail repeats the last real edge.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;

using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using System.Numerics;
using System.Collections.Generic;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;

internal sealed class CellSoAEdges
{
	/// <summary>
	/// Returns the padded length, which can exceed the number of indices passed in.
	/// </summary>
	public int Count => GlobalIndices.Length;

	public readonly float[] StartX;
	public readonly float[] StartY;
	public readonly float[] EndX;
	public readonly float[] EndY;
	public readonly int[] GlobalIndices;

	public CellSoAEdges(List<int> indices, ReadOnlyList<ProjectedEdge> edges)
	{
		var count = indices.Count;
		var vectorSize = Avx.IsSupported ? Vector256<float>.Count : Vector<float>.Count;

		// Example: 10 indices with 8 lanes gives (17 / 8) * 8 = 16; zero indices gives empty
		// arrays.
		var paddedCount = ((count + vectorSize - 1) / vectorSize) * vectorSize;

		StartX = new float[paddedCount];
		StartY = new float[paddedCount];
		EndX = new float[paddedCount];
		EndY = new float[paddedCount];
		GlobalIndices = new int[paddedCount];

		for (int x = 0; x < count; x++)
		{
			var i = indices[x];
			StartX[x] = edges[i].Start.X;
			StartY[x] = edges[i].Start.Y;
			EndX[x] = edges[i].End.X;
			EndY[x] = edges[i].End.Y;
			GlobalIndices[x] = i;
		}

		if (count > 0)
		{
			var lastX = StartX[count - 1];
			var lastY = StartY[count - 1];
			var lastEndX = EndX[count - 1];
			var lastEndY = EndY[count - 1];
			var lastIdx = GlobalIndices[count - 1];

			for (int i = count; i < paddedCount; i++)
			{
				StartX[i] = lastX;
				StartY[i] = lastY;
				EndX[i] = lastEndX;
				EndY[i] = lastEndY;
				GlobalIndices[i] = lastIdx;
			}
		}
	}
}
