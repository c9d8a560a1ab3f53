using Galmeria.Common.ValueObjects.Common;
using Guard;

namespace Galmeria.Mesh;

/// <summary>
/// A triangle mesh: Faces holds three vertex indices per triangle. Both lists are kept as given,
/// without copying.
/// </summary>
public sealed class Mesh
{
	public static readonly Mesh Empty = new(Array.Empty<Position3D>(), Array.Empty<int>());

	public Mesh(IReadOnlyList<Position3D> vertices, IReadOnlyList<int> faces)
	{
		Guard.ThrowIf.Argument.IsNull(vertices);
		Guard.ThrowIf.Argument.IsNull(faces);

		Vertices = vertices;
		Faces = faces;
	}

	public IReadOnlyList<Position3D> Vertices { get; }

	public IReadOnlyList<int> Faces { get; }

	public override string ToString() => $"{nameof(Mesh)} {{ Vertices = {Vertices.Count}, Triangles = {Faces.Count / 3} }}";
}
