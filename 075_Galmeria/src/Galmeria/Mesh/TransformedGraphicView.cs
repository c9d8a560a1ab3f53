/*
 * Holds a non-null list of transformed shell entities that make up one view.
 */
using System.Collections.Generic;
using Guard;

namespace Galmeria.Mesh;

public sealed class TransformedGraphicView
{
	public TransformedGraphicView(IReadOnlyList<TransformedShellEntity> entities)
	{
		Guard.ThrowIf.Argument.IsNull(entities);

		Entities = entities;
	}

	public IReadOnlyList<TransformedShellEntity> Entities { get; }
}
