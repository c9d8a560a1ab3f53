/*
 * Fan-triangulates flat faces, each a vertex count followed by its indices, into index triples
 * that each end with the face's first vertex.
 */
using System.Collections.Generic;
using Guard;

namespace Galmeria.Mesh;

public static class ShellEntityFacesToTriangulatedFaces
{
	public static IReadOnlyList<int> CreateIndices(IReadOnlyList<int> indexArray)
	{
		Guard.ThrowIf.Argument.IsNull(indexArray);

		var result = new List<int>();
		for (var i = 0; i < indexArray.Count;)
		{
			var count = indexArray[i];

			// \note 1 is added since the last is not needed.
			var j = i + 2;
			// Example: count 4 with v0..v3 gives (v1,v2,v0) and (v2,v3,v0).
			for (; j < i + count; j++)
			{
				result.Add(indexArray[j]);
				result.Add(indexArray[j + 1]);
				result.Add(indexArray[i + 1]);
			}

			i = j + 1;
		}

		return result;
	}
}
