using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Guard;

namespace Galmeria.Mesh;

/// <summary>
/// Splits every triangle at the cutting plane: the head keeps what lies at or before the plane, the
/// tail what lies at or beyond it, moved on by the cut length. Triangles crossing the plane are
/// clipped, and the new edge points are shared by the triangles on both sides of an edge.
/// </summary>
internal sealed class MeshCutter
{
	private readonly Vector3 _direction;
	private readonly double _start;
	private readonly SpaceVector _shift;

	public MeshCutter(MeshCuttingParameters parameters)
	{
		Guard.ThrowIf.Argument.IsNull(parameters);

		_direction = parameters.Direction.Normalize();
		_start = ValueObjectsAccess.Meter.ValueInMeter(parameters.Start);
		_shift = _direction * parameters.Length;
	}

	public MeshCutResult CutMeshAndShiftTailMesh(Mesh mesh)
	{
		Guard.ThrowIf.Argument.IsNull(mesh);

		// Signed distance of each vertex from the plane, in metres.
		var distances = new double[mesh.Vertices.Count];
		for (var i = 0; i < distances.Length; i++)
			distances[i] = ValueObjectsAccess.Meter.ValueInMeter(_direction.DotProduct(mesh.Vertices[i] - Position3D.Zero)) - _start;

		var head = new Part(mesh.Vertices, distances, -1, SpaceVector.Zero);
		var tail = new Part(mesh.Vertices, distances, 1, _shift);

		for (var i = 0; i + 2 < mesh.Faces.Count; i += 3)
		{
			head.AddTriangle(mesh.Faces[i], mesh.Faces[i + 1], mesh.Faces[i + 2]);
			tail.AddTriangle(mesh.Faces[i], mesh.Faces[i + 1], mesh.Faces[i + 2]);
		}

		return new MeshCutResult(head.ToMesh(), tail.ToMesh());
	}

	public BoundingBox3D CalcBoundingBoxForCutMeshAndShiftTailMesh(Mesh mesh)
	{
		var result = CutMeshAndShiftTailMesh(mesh);

		return BoundingBox3D.Create(result.HeadMesh.Vertices).AddBoundingBox(BoundingBox3D.Create(result.TailMesh.Vertices));
	}

	/// <summary>
	/// One side of the cut. A vertex is keyed by (i, i), an edge point by (lower index, higher index).
	/// </summary>
	private sealed class Part(IReadOnlyList<Position3D> source, double[] distances, int side, SpaceVector shift)
	{
		private readonly Dictionary<(int, int), int> _indices = new();
		private readonly List<Position3D> _vertices = new();
		private readonly List<int> _faces = new();
		private readonly List<(int, int)> _polygon = new(4);

		private bool IsInside(int vertex) => side * distances[vertex] >= 0;

		public void AddTriangle(int a, int b, int c)
		{
			// Sutherland–Hodgman against one plane: a triangle gives nothing, a triangle or a quad.
			_polygon.Clear();
			ClipEdge(a, b);
			ClipEdge(b, c);
			ClipEdge(c, a);

			if (_polygon.Count > 1 && _polygon[0] == _polygon[^1])
				_polygon.RemoveAt(_polygon.Count - 1);

			for (var i = 1; i + 1 < _polygon.Count; i++)
			{
				_faces.Add(IndexOf(_polygon[0]));
				_faces.Add(IndexOf(_polygon[i]));
				_faces.Add(IndexOf(_polygon[i + 1]));
			}
		}

		public Mesh ToMesh() => _faces.Count == 0 ? Mesh.Empty : new Mesh(_vertices, _faces);

		private void ClipEdge(int from, int to)
		{
			if (IsInside(from))
				Add((from, from));

			if (IsInside(from) == IsInside(to))
				return;

			// An inside end lying on the plane is the crossing point itself.
			var inside = IsInside(from) ? from : to;
			Add(distances[inside] == 0 ? (inside, inside) : (Math.Min(from, to), Math.Max(from, to)));
		}

		private void Add((int, int) key)
		{
			// Consecutive repeats come from vertices lying on the plane; they would make empty triangles.
			if (_polygon.Count == 0 || _polygon[^1] != key)
				_polygon.Add(key);
		}

		private int IndexOf((int First, int Second) key)
		{
			if (!_indices.TryGetValue(key, out var index))
			{
				index = _vertices.Count;
				_indices.Add(key, index);
				_vertices.Add(Position(key.First, key.Second) + shift);
			}

			return index;
		}

		private Position3D Position(int first, int second)
		{
			if (first == second)
				return source[first];

			var t = distances[first] / (distances[first] - distances[second]);

			return source[first] + (source[second] - source[first]) * t;
		}
	}
}
