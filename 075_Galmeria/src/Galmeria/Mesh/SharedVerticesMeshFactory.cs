/*
 * Merges vertices that the position comparer treats as equal into one list of its rounded
 * positions, and rewrites the faces onto those shared indices. Faces come in and go out as one
 * flat list: a vertex count, then that many indices. Each face drops repeated neighbouring indices
 * and a closing repeat of its first index. Faces left with two or fewer indices, or matched by the
 * face comparer to an earlier face, are dropped.
 */
using System.Collections.Generic;
using Galmeria.Common.ValueObjects.Common;
using Guard;

namespace Galmeria.Mesh;

public static class SharedVerticesMeshFactory
{
	public static Mesh ToSharedVerticesMesh(
		IReadOnlyList<Position3D> vertices,
		IReadOnlyList<int> faces)
	{
		Guard.ThrowIf.Argument.IsNull(vertices);
		Guard.ThrowIf.Argument.IsNull(faces);

		var positionEqualityComparer = new PositionEqualityComparer();
		var indexer = new Dictionary<Position3D, int>(positionEqualityComparer);
		var indexMapper = new Dictionary<int, int>();

		var convertedVertices = new List<Position3D>();

		for (var i = 0; i < vertices.Count; i++)
		{
			var vertex = vertices[i];
			// A vertex that matches an earlier one maps to the index of the first equal vertex
			// that was kept.
			if (indexer.TryGetValue(vertex, out var index))
			{
				indexMapper.Add(i, index);
				continue;
			}

			var rounded = positionEqualityComparer.Round(vertex);
			indexer.Add(rounded, convertedVertices.Count);
			indexMapper.Add(i, convertedVertices.Count);
			convertedVertices.Add(rounded);
		}

		var mesh = new List<int>();
		var iterator = 0;

		var faceSet =
			new HashSet<List<int>>(new FaceComparer());

		while (iterator < faces.Count)
		{
			var sectionCount = faces[iterator];
			++iterator;

			var section = new List<int>();
			for (var i = 0; i < sectionCount; i++)
			{
				var vertexIndex = faces[iterator + i];
				var currentIndex = indexMapper[vertexIndex];

				// Skipping a zero sized edge
				if (section.Count == 0)
				{
					section.Add(currentIndex);
					continue;
				}

				if (section[^1] != currentIndex)
					section.Add(currentIndex);
			}

			// Only adds a unique face.
			iterator += sectionCount;
			if (section.Count <= 2)
				continue;
			// Example: indices 0,1,1,0 become 0,1,0 and then 0,1, so the face is skipped.
			if (section[0] == section[^1])
				section.RemoveAt(section.Count - 1);
			if (section.Count <= 2)
				continue;
			if (faceSet.Add(section))
			{
				mesh.Add(section.Count);
				mesh.AddRange(section);
			}
		}

		return new Mesh(convertedVertices, mesh);
	}
}
