/*
 * Pairs a mesh with its color, and the constructor rejects a null for either one.
 */
using Galmeria.CommonValueObjects;
using Guard;

namespace Galmeria.Mesh;

public sealed class ShellEntity
{
	public ShellEntity(
		Mesh mesh,
		Color color)
	{
		Guard.ThrowIf.Argument.IsNull(color);
		Guard.ThrowIf.Argument.IsNull(mesh);

		Mesh = mesh;
		Color = color;
	}

	public Mesh Mesh { get; }

	public Color Color { get; }
}
