using System.Buffers;
using System.Collections.Concurrent;
using System.Numerics;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using Galmeria.Collections;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Intersections;

/// <summary>
/// SIMD + Spatial Partition + Parallelized intersection algorithm
/// </summary>
internal sealed class ParallelIntersectionFinder : IIntersectionFinder
{
	public Intersections FindIntersectionsEnumerable(ReadOnlyList<ProjectedEdge> edges, CancellationToken cancellationToken = default)
	{
		if (edges.Count == 0)
		{
			return new(edges.AsReadOnly(), Array.Empty<List<float>>(), cancellationToken);
		}

		BoundingBox bboxGeometry = BoundingBox.FromEdges(edges);
		if (!bboxGeometry.IsValid)
		{
			return new(edges.AsReadOnly(), Array.Empty<List<float>>(), cancellationToken);
		}

		List<float>[] edgeParams = FindIntersectionsInternal(edges, bboxGeometry);
		return new(edges.AsReadOnly(), edgeParams, cancellationToken);
	}

	#region Algorythm

	private static List<float>[] FindIntersectionsInternal(ReadOnlyList<ProjectedEdge> edges, BoundingBox bbox)
	{
		List<float>[] edgeParams = new List<float>[edges.Count];
		// Overlaps between collinear edges are found first, because the crossing tests below skip
		// pairs whose determinant is near zero, which includes collinear pairs.
		FindCollinearOverlaps(edges.AsReadOnly(), edgeParams);

		//define the optimal grid size
		float totalLength = 0;
		for (int linearIndex = 0; linearIndex < edges.Count; linearIndex++)
		{
			ProjectedEdge edge = edges[linearIndex];
			totalLength += Vector2.Distance(edge.Start, edge.End);
		}
		float avgEdgeLength = edges.Count > 0 ? totalLength / edges.Count : 0;
		// Example: edges of average length 2 give cells of 3 units, so a 30 by 12 box becomes a 10
		// by 4 grid.
		float cellSize = avgEdgeLength * 1.5f; //cell size = ~1.5 average edge size

		// A near-zero average length means the edges are points or almost points, so the grid
		// cannot be sized and every pair is tested directly.
		if (cellSize < 1e-7f)
		{
			BruteForce(edges, edgeParams);
			return edgeParams;
		}

		// Each axis is limited to 1024 cells so the grid holds at most about a million cells, and
		// has at least one cell even when the box is flat on that axis.
		int gridWidth = Math.Clamp((int)Math.Ceiling((bbox.MaxX - bbox.MinX) / cellSize), 1, 1024);
		int gridHeight = Math.Clamp((int)Math.Ceiling((bbox.MaxY - bbox.MinY) / cellSize), 1, 1024);
		float cellWidth = (bbox.MaxX - bbox.MinX) / gridWidth;
		float cellHeight = (bbox.MaxY - bbox.MinY) / gridHeight;

		// A box that is flat on one axis gives a zero cell size, and dividing by it below would
		// give infinite or undefined cell indices.
		if (cellWidth < 1e-7f || cellHeight < 1e-7f)
		{
			BruteForce(edges, edgeParams);
			return edgeParams;
		}

		int gridSize = gridWidth * gridHeight;
		List<int>[] spatialCells = new List<int>[gridSize];
		for (int i = 0; i < edges.Count; i++)
		{
			BoundingBox edgeBox = edges[i].BoundingBox;
			// The clamp catches coordinates on the far edge of the box, which would otherwise
			// index one cell past the end.
			int minGridX = Math.Clamp((int)((edgeBox.MinX - bbox.MinX) / cellWidth), 0, gridWidth - 1);
			int maxGridX = Math.Clamp((int)((edgeBox.MaxX - bbox.MinX) / cellWidth), 0, gridWidth - 1);
			int minGridY = Math.Clamp((int)((edgeBox.MinY - bbox.MinY) / cellHeight), 0, gridHeight - 1);
			int maxGridY = Math.Clamp((int)((edgeBox.MaxY - bbox.MinY) / cellHeight), 0, gridHeight - 1);
			for (int x = minGridX; x <= maxGridX; x++)
			{
				for (int y = minGridY; y <= maxGridY; y++)
				{
					// Cells are stored column by column: index = x * gridHeight + y.
					int cellIndex = (x * gridHeight) + y;
					if (spatialCells[cellIndex] is not { } list)
					{
						list = [];
						spatialCells[cellIndex] = list;
					}

					// An edge that covers several cells is added to each of them, so a crossing
					// inside a shared region can be found in more than one cell and recorded more
					// than once.
					list.Add(i);
				}
			}
		}

		CellSoAEdges[] cells = new CellSoAEdges[gridSize];
		for (int i = 0; i < gridSize; i++)
		{
			List<int>? ids = spatialCells[i];
			// A cell with fewer than two edges has no pairs to test and stays null; the worker
			// loop skips null cells.
			if (ids?.Count is >= 2 or > 2)
			{
				cells[i] = new(ids, edges);
			}
		}
		ProcessIntersectionsCpu(cells, edgeParams);

		return edgeParams;
	}

	private static void ProcessIntersectionsCpu(IReadOnlyList<CellSoAEdges> cells, List<float>[] edgeParams)
	{
		int edgesCount = edgeParams.Length;
		ArrayPool<List<float>> pool = ArrayPool<List<float>>.Shared;

		Parallel.ForEach(
			Partitioner.Create(0, cells.Count),
			() => pool.Rent(edgesCount), //temporal array of lists for each thread
			(batch, _, local) =>
			{
				for (int linearIndex = batch.Item1; linearIndex < batch.Item2; linearIndex++)
				{
					CellSoAEdges cell = cells[linearIndex];
					if (cell is not null)
					{
						// Cells of 32 or more edges use the vector path; smaller cells use the
						// scalar loop.
						if (cell.Count >= 32)
						{
							ProcessCellSIMD(cell, local);
						}
						else
						{
							ProcessCellScalar(cell, local);
						}
					}
				}
				return local;
			},
			local =>
			{
				// Each thread's rented array is merged into the shared result when that thread
				// finishes, so lists for one edge can arrive from several threads in any order.
				Copy(local, edgeParams);
				// clearArray is false, so the emptied lists stay in the array; a later Rent may
				// return this array with those lists and reuse them.
				pool.Return(local, clearArray: false);
			});
	}

	private static void Copy(ReadOnlySpan<List<float>> from, List<float>[] target)
	{
		int count = from.Length;
		for (int linearIndex = 0; linearIndex < count; linearIndex++)
		{
			List<float>? source = from[linearIndex];
			if (source?.Count is > 0)
			{
				List<float> entry;
				// The lock on the whole array guards only the creation of a missing entry, so two
				// threads cannot each create their own list for the same edge.
				lock (target)
				{
					ref List<float>? targetEntry = ref target[linearIndex];
					targetEntry ??= new(source.Count);
					entry = targetEntry;
				}

				// Appending takes a per-entry lock, so threads merging different edges do not wait
				// on each other.
				lock (entry)
				{
					entry.AddRange(source);
				}

				// The thread's list is emptied but kept, because the array goes back to the pool
				// with its lists still in place and may be rented again.
				source.Clear();
			}
		}
	}

	#endregion

	#region Edges Processing Algorythms

	private static void BruteForce(ReadOnlyList<ProjectedEdge> edges, List<float>[] edgeParams)
	{
		int edgesCount = edges.Count;
		for (int i = 0; i < edgesCount; i++)
		{
			for (int j = i + 1; j < edgesCount; j++)
			{
				ProjectedEdge e1 = edges[i];
				ProjectedEdge e2 = edges[j];

				if (e1.LineKey.Equals(e2.LineKey))
				{
					continue; //is't collinear edges - don't check them here
				}

				Vector2 dir1 = e1.End - e1.Start;
				Vector2 dir2 = e2.End - e2.Start;
				// The 2D cross product of the two directions; zero means parallel or collinear
				// lines.
				float det = (dir1.X * dir2.Y) - (dir1.Y * dir2.X);
				if (Math.Abs(det) < 1e-7f)
				{
					continue; //are parallel
				}

				Vector2 dp = e2.Start - e1.Start;
				// u and v are the crossing positions along e1 and e2, from 0 at Start to 1 at End.
				// Example: e1 from (0,0) to (2,0) and e2 from (1,-1) to (1,1) give det 4, u 0.5, v
				// 0.5.
				float u = ((dp.X * dir2.Y) - (dp.Y * dir2.X)) / det;
				float v = ((dp.X * dir1.Y) - (dp.Y * dir1.X)) / det;
				// The 1e-7 margin keeps crossings that fall on an endpoint despite rounding.
				if (u is >= -1e-7f and <= 1f + 1e-7f && v is >= -1e-7f and <= 1f + 1e-7f)
				{
					AddEdgeParam(edgeParams, i, u);
					AddEdgeParam(edgeParams, j, v);
				}
			}
		}
	}

	private static void AddEdgeParam(List<float>[] edgeParams, int index, float value)
	{
		// Only exact 0 and 1 are dropped; endpoint values a little outside [0,1] that pass the
		// tolerance are still added.
		if (value.Equals(0) || value.Equals(1))
		{
			return; //ignore the ends, we only need the middle
		}

		ref List<float>? list = ref edgeParams[index];
		list ??= [];
		list.Add(value);
	}

	/// <summary>
	/// Processing small cells without SIMD.
	/// </summary>
	private static void ProcessCellScalar(CellSoAEdges cell, List<float>[] edgeParams)
	{
		int cellCount = cell.Count;
		for (int i = 0; i < cellCount; i++)
		{
			float p1X = cell.StartX[i];
			float p1Y = cell.StartY[i];
			float p2X = cell.EndX[i];
			float p2Y = cell.EndY[i];
			float dx1 = p2X - p1X;
			float dy1 = p2Y - p1Y;

			for (int j = i + 1; j < cellCount; j++)
			{
				float p3X = cell.StartX[j];
				float p3Y = cell.StartY[j];
				float p4X = cell.EndX[j];
				float p4Y = cell.EndY[j];
				float dx2 = p4X - p3X;
				float dy2 = p4Y - p3Y;

				float det = (dx1 * dy2) - (dy1 * dx2);
				if (Math.Abs(det) < 1e-7f)
				{
					continue;
				}

				float dpX = p3X - p1X;
				float dpY = p3Y - p1Y;
				float u = ((dpX * dy2) - (dpY * dx2)) / det;
				float v = ((dpX * dy1) - (dpY * dx1)) / det;
				if (u is >= -1e-7f and <= 1f + 1e-7f && v is >= -1e-7f and <= 1f + 1e-7f)
				{
					int globalI = cell.GlobalIndices[i];
					int globalJ = cell.GlobalIndices[j];
					AddEdgeParam(edgeParams, globalI, u);
					AddEdgeParam(edgeParams, globalJ, v);
				}
			}
		}
	}

	/// <summary>
	/// Processing cells with cells more than 8 (min AVX size)
	/// </summary>
	private static unsafe void ProcessCellAVX(CellSoAEdges cell, List<float>[] edgeParams)
	{
		if (!Avx.IsSupported)
		{
			throw new PlatformNotSupportedException("AVX is not supported on this CPU.");
		}

		//we work in blocks of 8 floats (float), because Vector256
		int cellCount = cell.Count;
		for (int i = 0; i < cellCount; i += Vector256<float>.Count)
		{
			Span<float> p1XSpan = cell.StartX.AsSpan(i, Vector256<float>.Count);
			Span<float> p1YSpan = cell.StartY.AsSpan(i, Vector256<float>.Count);
			Span<float> p2XSpan = cell.EndX.AsSpan(i, Vector256<float>.Count);
			Span<float> p2YSpan = cell.EndY.AsSpan(i, Vector256<float>.Count);
			Span<int> globalISpan = cell.GlobalIndices.AsSpan(i, Vector256<float>.Count);

			for (int j = i; j < cellCount; j += Vector256<float>.Count)
			{
				//load the vector of the second segment
				Span<float> p3XSpan = cell.StartX.AsSpan(j, Vector256<float>.Count);
				Span<float> p3YSpan = cell.StartY.AsSpan(j, Vector256<float>.Count);
				Span<float> p4XSpan = cell.EndX.AsSpan(j, Vector256<float>.Count);
				Span<float> p4YSpan = cell.EndY.AsSpan(j, Vector256<float>.Count);
				Span<int> globalJSpan = cell.GlobalIndices.AsSpan(j, Vector256<float>.Count);

				fixed (float* pP3XSpan = &p3XSpan.GetPinnableReference())
				{
					fixed (float* pP3YSpan = &p3YSpan.GetPinnableReference())
					{
						fixed (float* pP4XSpan = &p4XSpan.GetPinnableReference())
						{
							fixed (float* pP4YSpan = &p4YSpan.GetPinnableReference())
							{
								Vector256<float> p3X = Avx.LoadVector256(pP3XSpan);
								Vector256<float> p3Y = Avx.LoadVector256(pP3YSpan);
								Vector256<float> p4X = Avx.LoadVector256(pP4XSpan);
								Vector256<float> p4Y = Avx.LoadVector256(pP4YSpan);

								//calculate the segment vectors directions (constant for all 8 pairs)
								Vector256<float> dx2 = Avx.Subtract(p4X, p3X); //dx2 (for 8)
								Vector256<float> dy2 = Avx.Subtract(p4Y, p3Y); //dy2 (for 8)

								//for each segment, which included to a cell, we check the intersection with all segments in the cell
								for (int a = 0; a < 8; a++)
								{
									//get the coordinates of the segment.
									float p1aX = p1XSpan[a];
									float p1aY = p1YSpan[a];
									float p2aX = p2XSpan[a];
									float p2aY = p2YSpan[a];

									//the segment's direction
									float dx1a = p2aX - p1aX;
									float dy1a = p2aY - p1aY;

									//broadcast segment to the entire AVX register
									Vector256<float> dx1aVec = Avx.BroadcastScalarToVector256(&dx1a);
									Vector256<float> dy1aVec = Avx.BroadcastScalarToVector256(&dy1a);

									Vector256<float> startAX = Avx.BroadcastScalarToVector256(&p1aX);
									Vector256<float> startAY = Avx.BroadcastScalarToVector256(&p1aY);

									//calculate dpX and dpY for all 8 pairs
									Vector256<float> dpX = Avx.Subtract(p3X, startAX);
									Vector256<float> dpY = Avx.Subtract(p3Y, startAY);

									//calculate the determinant and compute its inverse
									Vector256<float> det = Avx.Subtract(Avx.Multiply(dx1aVec, dy2), Avx.Multiply(dy1aVec, dx2));
									// AndNot with -0 clears the sign bit of every lane, which gives
									// the absolute value of det.
									Vector256<float> absDet = Avx.AndNot(Vector256.Create(-0f), det);
									Vector256<float> epsilon = Vector256.Create(1e-7f);
									Vector256<float> nonZeroMask = Avx.CompareGreaterThan(absDet, epsilon);

									//calculate u and v for all 8 pairs
									Vector256<float> u = Avx.Divide(Avx.Subtract(Avx.Multiply(dpX, dy2), Avx.Multiply(dpY, dx2)), det);
									Vector256<float> v = Avx.Divide(Avx.Subtract(Avx.Multiply(dpX, dy1aVec), Avx.Multiply(dpY, dx1aVec)), det);

									int globalIA = globalISpan[a];
									Vector256<float> minVec = Vector256.Create(-1e-7f);
									Vector256<float> maxVec = Vector256.Create(1f + 1e-7f);

									// There is no direct greater-or-equal compare here, so
									// greater-than and equal are combined for each bound.
									Vector256<float> mask1 = Avx.Or(Avx.CompareGreaterThan(u, minVec), Avx.CompareEqual(u, minVec));
									Vector256<float> mask2 = Avx.Or(Avx.CompareLessThan(u, maxVec), Avx.CompareEqual(u, maxVec));
									Vector256<float> mask3 = Avx.Or(Avx.CompareGreaterThan(v, minVec), Avx.CompareEqual(v, minVec));
									Vector256<float> mask4 = Avx.Or(Avx.CompareLessThan(v, maxVec), Avx.CompareEqual(v, maxVec));

									Vector256<float> combinedMask = Avx.And(nonZeroMask, mask1);
									combinedMask = Avx.And(combinedMask, mask2);
									combinedMask = Avx.And(combinedMask, mask3);
									combinedMask = Avx.And(combinedMask, mask4);

									for (int b = 0; b < Vector256<float>.Count; b++)
									{
										// A set mask lane has all bits set, which reads as NaN,
										// and NaN compares unequal to 0, so the lane counts as a
										// hit.
										if ((j != i || b > a) && combinedMask.GetElement(b) != 0)
										{
											float uVal = u.GetElement(b);
											float vVal = v.GetElement(b);
											int globalIB = globalJSpan[b];

											AddEdgeParam(edgeParams, globalIA, uVal);
											AddEdgeParam(edgeParams, globalIB, vVal);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Processing cells with cells more than 4 (if AVX isn't supported)
	/// </summary>
	private static void ProcessCellSIMD(CellSoAEdges cell, List<float>[] edgeParams)
	{
		if (Avx.IsSupported)
		{
			ProcessCellAVX(cell, edgeParams);
			return;
		}

		ProcessCellSIMDVector(cell, edgeParams);
	}

	private static void ProcessCellSIMDVector(CellSoAEdges cell, List<float>[] edgeParams)
	{
		int cellCount = cell.Count;
		int vectorSize = Vector<float>.Count;
		int blockIndex = 0;
		while (blockIndex < cellCount)
		{
			//load several segments as vectors (block of 8 or 4 operations in paraller)
			Span<float> p1XSpan = cell.StartX.AsSpan(blockIndex, vectorSize);
			Span<float> p1YSpan = cell.StartY.AsSpan(blockIndex, vectorSize);
			Span<float> p2XSpan = cell.EndX.AsSpan(blockIndex, vectorSize);
			Span<float> p2YSpan = cell.EndY.AsSpan(blockIndex, vectorSize);
			Span<int> globalISpan = cell.GlobalIndices.AsSpan(blockIndex, vectorSize);

			int blockJIndex = blockIndex;
			while (blockJIndex < cellCount)
			{
				Span<float> p3XSpan = cell.StartX.AsSpan(blockJIndex, vectorSize);
				Span<float> p3YSpan = cell.StartY.AsSpan(blockJIndex, vectorSize);
				Span<float> p4XSpan = cell.EndX.AsSpan(blockJIndex, vectorSize);
				Span<float> p4YSpan = cell.EndY.AsSpan(blockJIndex, vectorSize);
				Span<int> globalJSpan = cell.GlobalIndices.AsSpan(blockJIndex, vectorSize);

				for (int i = 0; i < vectorSize; i++)
				{
					//initial point of segmeint
					float p1aX = p1XSpan[i];
					float p1aY = p1YSpan[i];
					float p2aX = p2XSpan[i];
					float p2aY = p2YSpan[i];

					Vector<float> dx1 = new(p2aX - p1aX);
					Vector<float> dy1 = new(p2aY - p1aY);

					Vector<float> p3X = new(p3XSpan);
					Vector<float> p3Y = new(p3YSpan);
					Vector<float> p4X = new(p4XSpan);
					Vector<float> p4Y = new(p4YSpan);
					Vector<float> dx2 = p4X - p3X;
					Vector<float> dy2 = p4Y - p3Y;

					Vector<float> dpX = p3X - new Vector<float>(p1aX);
					Vector<float> dpY = p3Y - new Vector<float>(p1aY);

					Vector<float> det = (dx1 * dy2) - (dy1 * dx2);
					// Lanes with a near-zero det still divide below and may give infinity or NaN;
					// this mask keeps those lanes out of the result.
					Vector<int> nonParallelEdgesMask = Vector.GreaterThan(Vector.Abs(det), new Vector<float>(1e-7f)); //to check non-parallel

					Vector<float> u = ((dpX * dy2) - (dpY * dx2)) / det;
					Vector<float> v = ((dpX * dy1) - (dpY * dx1)) / det;
					int globalIA = globalISpan[i];
					for (int k = 0; k < vectorSize; k++)
					{
						if (nonParallelEdgesMask[k] == 0 || (blockJIndex == blockIndex && k <= i))
						{
							//don't check parallels
							continue;
						}

						float uf = u[k];
						float vf = v[k];
						if (uf is >= -1e-7f and <= 1f + 1e-7f && vf is >= -1e-7f and <= 1f + 1e-7f)
						{
							//AddEdgeParam with update edgeParams
							int globalIB = globalJSpan[k];
							AddEdgeParam(edgeParams, globalIA, uf);
							AddEdgeParam(edgeParams, globalIB, vf);
						}
					}
				}

				blockJIndex += vectorSize;
			}

			blockIndex += vectorSize;
		}
	}

	private static void FindCollinearOverlaps(IReadOnlyList<ProjectedEdge> edges, List<float>[] edgeParams)
	{
		int edgesCount = edges.Count;
		//first pass: determine the number of edges for each collinear group
		Dictionary<LineKey, int> groupCounts = [];
		foreach (ProjectedEdge edge in edges)
		{
			LineKey key = edge.LineKey;
			// The first pass only counts edges per LineKey, so the second pass can give each group
			// a list of the right capacity.
			if (!groupCounts.TryAdd(key, 1))
			{
				groupCounts[key]++;
			}
		}

		Dictionary<LineKey, List<int>> groups = new(groupCounts.Count); //second pass: create lists with pre-allocated capacity
		foreach (KeyValuePair<LineKey, int> pair in groupCounts)
		{
			groups[pair.Key] = new(pair.Value);
		}

		for (int i = 0; i < edges.Count; i++) //third pass: populate the lists
		{
			ProjectedEdge edge = edges[i];
			List<int> list = groups[edge.LineKey];
			list.Add(i);
		}

		ArrayPool<List<float>> pool = ArrayPool<List<float>>.Shared;
		Parallel.ForEach(
			groups.Values,
			() => pool.Rent(edgesCount), //temporal array of lists for each thread
			(group, _, local) =>
			{
				// A group with one edge has nothing to overlap.
				if (group.Count < 2)
				{
					return local;
				}

				//c orrected and correctly ordered projection parameters
				List<(float minP, float maxP, int originalIndex, Vector2 canonicalStart, Vector2 canonicalEnd)> edgeProjections = [];
				foreach (int originalIndex in group)
				{
					ProjectedEdge edge = edges[originalIndex];
					Vector2 start = edge.Start;
					Vector2 end = edge.End;

					//determine the canonical direction for the segment
					//with the direction prevailing along the X or Y axis
					Vector2 canonicalStart = start;
					Vector2 canonicalEnd = end;
					bool isXDominant = Math.Abs(end.X - start.X) > Math.Abs(end.Y - start.Y);
					// Each edge is oriented so that its main coordinate grows from start to end;
					// minP and maxP then bound its span along that axis.
					if ((isXDominant && end.X < start.X) || (!isXDominant && end.Y < start.Y))
					{
						(canonicalStart, canonicalEnd) = (canonicalEnd, canonicalStart);
					}

					float minP = isXDominant
						? canonicalStart.X
						: canonicalStart.Y;
					float maxP = isXDominant
						? canonicalEnd.X
						: canonicalEnd.Y;

					edgeProjections.Add((minP, maxP, originalIndex, canonicalStart, canonicalEnd));
				}

				//sort by start projection coordinate
				edgeProjections.Sort((a, b) => a.minP.CompareTo(b.minP));

				//sweep line algorithm: process edges in order of projection coordinate
				//active list - edges that can still intersect with the current edge
				List<(float maxP, int originalIndex, Vector2 canonicalStart, Vector2 canonicalEnd)> active = [];
				foreach ((float minP, float maxP, int originalIndex, Vector2 canonicalStart, Vector2 canonicalEnd) in edgeProjections)
				{
					//remove from active list those edges whose maxP is less than the current minP - tolerance
					active.RemoveAll(x => x.maxP < minP - 1e-7f);

					//check intersections with active edges in canonical orientation
					foreach ((float _, int otherOriginalIndex, Vector2 otherCanonicalStart, Vector2 otherCanonicalEnd) in active)
					{
						//use the canonical vertices of both edges
						bool overlapExists = TryGetCollinearOverlap(
							canonicalStart, canonicalEnd,
							otherCanonicalStart, otherCanonicalEnd,
							out Vector2 overlapStart, out Vector2 overlapEnd);

						if (overlapExists)
						{
							// Both ends of the overlap are recorded, so each edge gets the
							// positions where the shared part begins and ends.
							foreach (Vector2 overlapPoint in ElementsEnumerable.Create(overlapStart, overlapEnd))
							{
								//calculate the parameter for the current edge in its own direction
								float currentParam = GetSegmentParameter(edges[originalIndex].Start, edges[originalIndex].End, overlapPoint);

								//calculate the parameter for the other edge in its own direction
								float otherParam = GetSegmentParameter(edges[otherOriginalIndex].Start, edges[otherOriginalIndex].End, overlapPoint);

								//add parameters with tolerance for endpoints
								if (currentParam is >= -1e-7f and <= 1f + 1e-7f)
								{
									local[originalIndex] ??= [];
									local[originalIndex].Add(currentParam);
								}

								if (otherParam is >= -1e-7f and <= 1f + 1e-7f)
								{
									local[otherOriginalIndex] ??= [];
									local[otherOriginalIndex].Add(otherParam);
								}
							}
						}
					}

					//add the current edge to the active list
					active.Add((maxP, originalIndex, canonicalStart, canonicalEnd));
				}

				return local;
			},
			local =>
			{
				Copy(local, edgeParams);
				pool.Return(local, clearArray: false);
			});
	}

	private static bool TryGetCollinearOverlap(Vector2 a1, Vector2 a2, Vector2 b1, Vector2 b2,
		out Vector2 overlapStart, out Vector2 overlapEnd)
	{
		overlapStart = default;
		overlapEnd = default;

		//check if all four points lie on the same line with precision
		bool isLineVertical = Math.Abs(a1.X - a2.X) < 1e-7f;
		bool isOtherLineVertical = Math.Abs(b1.X - b2.X) < 1e-7f;

		//for a vertical line, we compare by Y
		if (isLineVertical && isOtherLineVertical)
		{
			if (Math.Abs(a1.X - b1.X) > 1e-7f)
			{
				return false;
			}

			Span<Vector2> sortedPoints = stackalloc[] { a1, a2, b1, b2 };
			sortedPoints.Sort((p1, p2) => p1.Y.CompareTo(p2.Y));
			overlapStart = sortedPoints[1];
			overlapEnd = sortedPoints[2];
			// Touching at a single point is not an overlap; the shared part must be longer than
			// the tolerance.
			return overlapEnd.Y - overlapStart.Y > 1e-7f;
		}

		//for a horizontal line, we compare by X
		bool isLineHorizontal = Math.Abs(a1.Y - a2.Y) < 1e-7f;
		bool isOtherLineHorizontal = Math.Abs(b1.Y - b2.Y) < 1e-7f;
		if (isLineHorizontal && isOtherLineHorizontal)
		{
			if (Math.Abs(a1.Y - b1.Y) > 1e-7f)
			{
				return false;
			}

			Span<Vector2> sortedPoints = stackalloc[] { a1, a2, b1, b2 };
			sortedPoints.Sort((p1, p2) => p1.X.CompareTo(p2.X));
			overlapStart = sortedPoints[1];
			overlapEnd = sortedPoints[2];
			return overlapEnd.X - overlapStart.X > 1e-7f;
		}

		//for a diagonal line, we compare by X, and if the X values match, then Y.
		//all coordinates of all four vertices
		Span<Vector2> allPoints = stackalloc[] { a1, a2, b1, b2 };
		//sort by X
		allPoints.Sort((p1, p2) => Math.Abs(p1.X - p2.X) > 1e-7f
			? p1.X.CompareTo(p2.X)
			: p1.Y.CompareTo(p2.Y));

		//the overlapping segment is the intersection of the middle segments
		overlapStart = allPoints[1]; //second smallest point
		overlapEnd = allPoints[2];   //second largest point
		//check that the resulting segment has nonzero length
		if (Vector2.Distance(overlapStart, overlapEnd) < 1e-7f)
		{
			return false;
		}

		//an additional check: ensure that the points that make up this segment
		//they actually belong to both original segments. This will filter out cases where
		//segments are collinear but far apart
		bool isStartOnA = IsPointOnSegment(overlapStart, a1, a2);
		bool isEndOnA = IsPointOnSegment(overlapEnd, a1, a2);
		bool isStartOnB = IsPointOnSegment(overlapStart, b1, b2);
		bool isEndOnB = IsPointOnSegment(overlapEnd, b1, b2);

		// The middle two points of the sort always form the overlap when the edges really overlap;
		// if they are apart, each of these points lies on only one edge and the check fails.
		return (isStartOnA && isEndOnB) || (isEndOnA && isStartOnB);
	}

	private static bool IsPointOnSegment(Vector2 p, Vector2 a, Vector2 b) =>
		Math.Min(a.X, b.X) - 1e-7f <= p.X && p.X <= Math.Max(a.X, b.X) + 1e-7f &&
		Math.Min(a.Y, b.Y) - 1e-7f <= p.Y && p.Y <= Math.Max(a.Y, b.Y) + 1e-7f &&
		IsCollinearPoint(a, b, p);

	/// <summary>
	/// The cross product of (b - a) and (c - a) is near zero when c is on the line through a and b.
	/// Its rounding grows with the size of the points and the lengths, so the 1e-7 tolerance is
	/// scaled by both (and is never below 1e-7).
	/// </summary>
	private static bool IsCollinearPoint(Vector2 a, Vector2 b, Vector2 c) =>
		Math.Abs(((b.X - a.X) * (c.Y - a.Y)) - ((b.Y - a.Y) * (c.X - a.X))) < 1e-7f * MathF.Max(1f,
			MathF.Max(a.Length(), MathF.Max(b.Length(), c.Length())) * (Vector2.Distance(a, b) + Vector2.Distance(a, c)));

	private static float GetSegmentParameter(Vector2 start, Vector2 end, Vector2 point)
	{
		float dx = end.X - start.X;
		float dy = end.Y - start.Y;

		// The parameter is measured along the longer axis of the edge so the division uses the
		// larger difference.
		if (Math.Abs(dx) > Math.Abs(dy))
		{
			// A zero difference is replaced by 1 so that an edge with no length gives a finite
			// value instead of dividing by zero.
			return (point.X - start.X) / (dx == 0 ? 1 : dx);
		}
		////bild by Y
		return (point.Y - start.Y) / (dy == 0 ? 1 : dy);
	}

	#endregion
}
