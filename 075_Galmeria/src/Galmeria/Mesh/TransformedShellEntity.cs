/*
 * Pairs a shell entity with a transformation matrix, and the constructor throws through Guard if
 * either argument is null.
 */
using Galmeria.Common.ValueObjects.Common;
using Guard;

namespace Galmeria.Mesh;

public sealed class TransformedShellEntity
{
	public TransformedShellEntity(
		ShellEntity entity,
		TransformationMatrix transformations)
	{
		Guard.ThrowIf.Argument.IsNull(entity);
		Guard.ThrowIf.Argument.IsNull(transformations);

		Entity = entity;
		Transformation = transformations;
	}

	public ShellEntity Entity { get; }

	public TransformationMatrix Transformation { get; }
}
