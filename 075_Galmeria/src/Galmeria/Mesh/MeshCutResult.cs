/*
 * Holds the head and tail meshes produced by a cut, rejecting null for either.
 */
namespace Galmeria.Mesh;

public readonly struct MeshCutResult
{
	public MeshCutResult(Mesh headMesh, Mesh tailMesh)
	{
		Guard.ThrowIf.Argument.IsNull(tailMesh);
		Guard.ThrowIf.Argument.IsNull(headMesh);

		this.HeadMesh = headMesh;
		this.TailMesh = tailMesh;
	}

	public Mesh HeadMesh { get; }

	public Mesh TailMesh { get; }
}
