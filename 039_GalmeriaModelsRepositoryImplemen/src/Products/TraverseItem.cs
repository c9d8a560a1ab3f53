/*
 * Holds the per-node records kept on ProductTraverser's stacks. The base stores the node and the
 * set of ids on the branch above it, used to detect cycles. The preorder variant adds the
 * additional data inherited from the parent, fixed at construction. The postorder variant adds a
 * list collecting the children's results and a reference to the parent's list (null only for the
 * root), which receives this node's own result. It also adds additional data that is set once the
 * controller chooses to descend.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.Products;

internal class TraverseItem
{
	protected TraverseItem(IReadOnlyProductInstanceComposition productInstanceComposition, ImmutableHashSet<ModelId> path)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));

		ProductInstanceComposition = productInstanceComposition;
		Path                       = path;
	}

	public IReadOnlyProductInstanceComposition ProductInstanceComposition { get; }

	/// <summary>
	/// Does not contain this node's own product id; the walker adds that id when it builds each
	/// child's path.
	/// </summary>
	public ImmutableHashSet<ModelId> Path { get; }
}

internal sealed class TraverseItem<TAdditionalData> : TraverseItem
{
	internal TraverseItem(IReadOnlyProductInstanceComposition productInstanceComposition, ImmutableHashSet<ModelId> path, TAdditionalData additionalData) :
		base(productInstanceComposition, path)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));

		AdditionalData = additionalData;
	}

	public TAdditionalData AdditionalData { get; }
}

internal sealed class TraverseItem<TAdditionalData, TData> : TraverseItem
{
	public TraverseItem(IReadOnlyProductInstanceComposition productInstanceComposition,
	                    ImmutableHashSet<ModelId>           path,
	                    List<TData>                         nestedData,
	                    List<TData>? parentData,
	                    TAdditionalData                     additionalData) :
		base(productInstanceComposition, path)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
		Guard.ThrowIf.Argument.IsNull(path, nameof(path));
		Guard.ThrowIf.Argument.IsNull(nestedData, nameof(nestedData));

		NestedData     = nestedData;
		ParentData     = parentData;
		AdditionalData = additionalData;
	}

	public List<TData> NestedData { get; }

	/// <summary>
	/// The same list object as the parent's NestedData, so adding to it fills the input the
	/// parent's builder receives.
	/// </summary>
	public List<TData>? ParentData { get; }

	/// <summary>
	/// Settable because the walk creates the item with a default value and fills it in only when
	/// the controller chooses to descend.
	/// </summary>
	public TAdditionalData AdditionalData { get; set; }
}

/// <summary>
/// The additional data of the traversals that carry none.
/// </summary>
internal readonly struct EmptyAdditionalData
{
}
