/*
 * Walks a product composition tree depth-first with explicit stacks. At each node, a caller's flow
 * controller decides whether to descend, skip the subtree, stop (preorder) or use a ready value
 * (postorder). The preorder walk gives each node the additional data its parent's controller set.
 * The postorder walk keeps each node it descends into on a second stack and pops them afterwards,
 * so each node is built after all its descendants. Both walks carry a set of ids down each branch.
 * A nested instance whose product id is already on that set goes to the cycle handler instead of
 * being entered.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.Products;

/// <summary>
/// Holds no fields, so every traversal keeps its stacks in local variables of the call.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ProductTraverser : IProductTraverser
{
	/// <summary>
	/// Adapts the plain controller to the generic walk. VisitNestedNodes descends and passes the
	/// same empty additional data on, BreakTraverse ends the whole walk, and
	/// SkipCurrentWithNestedNodes drops the node's subtree; any other value throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public void PreorderTraversal(IReadOnlyProductInstanceComposition productInstanceComposition,
	                              PreOrderTraverseFlowController traverseFlowController,
	                              CycleHandler? cycleHandler = null)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
		Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));

		PreorderTraversal(productInstanceComposition,
		                  default(EmptyAdditionalData),
		                  (composition, additionalData, controlFlowStatement) =>
		                  {
			                  PreOrderTraverseControlFlowStatement statement = traverseFlowController(composition);

			                  return statement switch
			                         {
				                         PreOrderTraverseControlFlowStatement.VisitNestedNodes =>
					                         controlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes(additionalData),
				                         PreOrderTraverseControlFlowStatement.BreakTraverse    => controlFlowStatement.BreakTraverse(),
				                         PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes =>
					                         controlFlowStatement.SkipCurrentWithNestedNodes(),
				                         _ => throw new ArgumentOutOfRangeException(statement.ToString())
			                         };
		                  },
		                  cycleHandler);
	}

	/// <summary>
	/// Pops one node at a time and calls the controller with the additional data its parent set;
	/// the root gets initialAdditionalData. Children are pushed in NestedInstances order, so they
	/// are popped last-first: for children c1 and c2, the whole c2 subtree is visited before c1.
	/// Each node is visited before any of its descendants. A product reached along several branches
	/// is visited once per branch, because only ids on the current branch stop descent.
	/// </summary>
	public void PreorderTraversal<TAdditionalData>(IReadOnlyProductInstanceComposition productInstanceComposition,
	                                               TAdditionalData                     initialAdditionalData,
	                                               PreOrderTraverseFlowController<TAdditionalData> traverseFlowController,
	                                               CycleHandler? cycleHandler = null)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
		Guard.ThrowIf.Argument.IsNull(initialAdditionalData, nameof(initialAdditionalData));
		Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));

		var elementsToTraverse = new Stack<TraverseItem<TAdditionalData>>();
		elementsToTraverse.Push(new TraverseItem<TAdditionalData>(productInstanceComposition,
		                                                          GetPath(productInstanceComposition),
		                                                          initialAdditionalData));

		while (elementsToTraverse.Count > 0)
		{
			TraverseItem<TAdditionalData> current = elementsToTraverse.Pop();
			Guard.ThrowIf.Argument.IsNull(current, nameof(current));

			PreOrderTraverseFlowControllerResult<TAdditionalData> flowControllerResult =
				traverseFlowController(current.ProductInstanceComposition, current.AdditionalData, default);

			TAdditionalData newAdditionalData;
			switch (flowControllerResult.Statement)
			{
				// Neither this node's children nor their subtrees are pushed, but siblings already
				// on the stack are still visited.
				case PreOrderTraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes:
					continue;
				case PreOrderTraverseWithAdditionalDataControlFlowStatement.BreakTraverse:
					// Ends the whole traversal at once, leaving every item still on the stack
					// unvisited.
					return;
				case PreOrderTraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes:
					// Every child of this node inherits this value, so it must not be null.
					Guard.ThrowIf.Variable.IsNull(flowControllerResult.AdditionalData, nameof(flowControllerResult.AdditionalData));
					newAdditionalData = flowControllerResult.AdditionalData;
					break;
				default: throw new ArgumentOutOfRangeException(flowControllerResult.Statement.ToString());
			}

			// Example: root product A (not an instance, so its starting path is empty) nests B,
			// and B nests A. B is pushed with path {A}. At B the nested A is found in {A}, so the
			// cycle handler gets B's product and that instance of A, and A is not entered again.
			foreach (IReadOnlyProductInstance productInstance in current.ProductInstanceComposition.NestedInstances)
				if (current.Path.Contains(productInstance.Product.ProductId))
				{
					cycleHandler?.Invoke(current.ProductInstanceComposition.GetProduct(), productInstance);
				}
				else
				{
					// Each child gets a new set made of the parent's path plus the parent's
					// product id, so sibling branches never see each other's ids.
					elementsToTraverse.Push(new TraverseItem<TAdditionalData>(productInstance,
					                                                          current.Path.Add(current.ProductInstanceComposition.GetProduct().ProductId),
					                                                          newAdditionalData));
				}
		}
	}

	public TraversalResult<T> PostorderTraversal<T>(IReadOnlyProductInstanceComposition productInstanceComposition,
	                                                PostOrderTraverseFlowController<T> traverseFlowController,
	                                                CompositionDataBuilder<T> dataBuilder,
	                                                CycleHandler? cycleHandler = null)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
		Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
		Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));

		return PostorderTraversalInner(productInstanceComposition, traverseFlowController, dataBuilder, cycleHandler);
	}

	/// <summary>
	/// Same walk, rooted at a product instance. The cast in the wrapped builder holds for every
	/// node: the root is this instance, and every other node comes from NestedInstances as an
	/// IReadOnlyProductInstance.
	/// </summary>
	public TraversalResult<T> PostorderTraversal<T>(IReadOnlyProductInstance productInstance,
	                                                PostOrderTraverseFlowController<T> traverseFlowController,
	                                                ProductInstanceDataBuilder<T> dataBuilder,
	                                                CycleHandler? cycleHandler = null)
	{
		Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
		Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
		Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));

		return PostorderTraversalInner(productInstance,
		                               traverseFlowController,
		                               (composition, nestedInstancesData) =>
		                               {
			                               T dataBuilderResult = dataBuilder((IReadOnlyProductInstance)composition, nestedInstancesData);
			                               // A null built value is rejected before it is added to
			                               // the parent's list or returned as the result.
			                               Guard.ThrowIf.Argument.IsNull(dataBuilderResult, nameof(dataBuilderResult));

			                               return dataBuilderResult;
		                               },
		                               cycleHandler);
	}

	public TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(IReadOnlyProductInstanceComposition productInstanceComposition,
	                                                                         PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
	                                                                         CompositionDataBuilder<TAdditionalData, TData> dataBuilder,
	                                                                         CycleHandler?                                  cycleHandler = null)
	{
		Guard.ThrowIf.Argument.IsNull(productInstanceComposition, nameof(productInstanceComposition));
		Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
		Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));

		return PostorderTraversalInner(productInstanceComposition, traverseFlowController, dataBuilder, cycleHandler);
	}

	/// <summary>
	/// Instance-rooted form with additional data. It casts each node back to
	/// IReadOnlyProductInstance for the same reason as the overload above, and rejects a null
	/// additionalData or a null built value.
	/// </summary>
	public TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(IReadOnlyProductInstance productInstance,
	                                                                         PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
	                                                                         ProductInstanceDataBuilder<TAdditionalData, TData> dataBuilder,
	                                                                         CycleHandler? cycleHandler = null)
	{
		Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));
		Guard.ThrowIf.Argument.IsNull(traverseFlowController, nameof(traverseFlowController));
		Guard.ThrowIf.Argument.IsNull(dataBuilder, nameof(dataBuilder));

		return PostorderTraversalInner(productInstance,
		                               traverseFlowController,
		                               (composition, nestedInstancesData, additionalData) =>
		                               {
			                               Guard.ThrowIf.Argument.IsNull(additionalData, nameof(additionalData));

			                               TData dataBuilderResult = dataBuilder((IReadOnlyProductInstance)composition, nestedInstancesData, additionalData);
			                               Guard.ThrowIf.Argument.IsNull(dataBuilderResult, nameof(dataBuilderResult));

			                               return dataBuilderResult;
		                               },
		                               cycleHandler);
	}

	/// <summary>
	/// Reduces the walk without additional data to the generic one. VisitNestedNodes stores an
	/// empty value and descends, AlreadyExistedDataForCurrentNode hands over the caller's non-null
	/// data, and SkipCurrentWithNestedNodes drops the subtree; the data builder ignores the empty
	/// value.
	/// </summary>
	private static TraversalResult<T> PostorderTraversalInner<T>(IReadOnlyProductInstanceComposition productInstanceComposition,
	                                                             PostOrderTraverseFlowController<T> traverseFlowController,
	                                                             CompositionDataBuilder<T> dataBuilder,
	                                                             CycleHandler? cycleHandler = null)
	{
		return PostorderTraversalInner<EmptyAdditionalData, T>(productInstanceComposition,
		                               (composition, builder) =>
		                               {
			                               PostOrderTraverseFlowControllerResult<T> flowControllerResult = traverseFlowController(composition, default);
			                               Guard.ThrowIf.Variable.IsNull(flowControllerResult, nameof(flowControllerResult));

			                               switch (flowControllerResult.Statement)
			                               {
				                               case PostOrderTraverseControlFlowStatement.VisitNestedNodes:
					                               return builder.SetAdditionalDataToCurrentAndVisitNestedNodes(default(EmptyAdditionalData));
				                               case PostOrderTraverseControlFlowStatement.AlreadyExistedDataForCurrentNode:
					                               Guard.ThrowIf.Variable.IsNull(flowControllerResult.Data, nameof(flowControllerResult.Data));
					                               return builder.AlreadyExistedDataForCurrentNode(flowControllerResult.Data);
				                               case PostOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes:
					                               return builder.SkipCurrentWithNestedNodes();
				                               default: throw new ArgumentOutOfRangeException(flowControllerResult.Statement.ToString());
			                               }
		                               },
		                               (composition, nestedInstancesData, _) =>
		                               {
			                               T dataBuilderResult = dataBuilder(composition, nestedInstancesData);
			                               Guard.ThrowIf.Argument.IsNull(dataBuilderResult, nameof(dataBuilderResult));

			                               return dataBuilderResult;
		                               },
		                               cycleHandler);
	}

	/// <summary>
	/// The first pass runs depth-first over elementsToTraverse and records each node whose
	/// controller chose to descend. Each item owns a NestedData list, and each child receives its
	/// parent's NestedData as its ParentData, so only the root has null ParentData. The second pass
	/// pops traversedElements in reverse visit order, so each node comes after all its descendants
	/// and its NestedData is complete when dataBuilder runs.
	/// </summary>
	private static TraversalResult<TData> PostorderTraversalInner<TAdditionalData, TData>(IReadOnlyProductInstanceComposition productInstanceComposition,
	                                                                                      PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
	                                                                                      CompositionDataBuilder<TAdditionalData, TData> dataBuilder,
	                                                                                      CycleHandler? cycleHandler = null)
	{
		// Stays as constructed here when the root itself is skipped.
		var result = new TraversalResult<TData>();

		var elementsToTraverse = new Stack<TraverseItem<TAdditionalData, TData>>();
		var traversedElements = new Stack<TraverseItem<TAdditionalData, TData>>();

		elementsToTraverse.Push(new TraverseItem<TAdditionalData, TData>(productInstanceComposition,
		                                                                 GetPath(productInstanceComposition),
		                                                                 new List<TData>(),
		                                                                 null,
		                                                                 default!));

		while (elementsToTraverse.Count > 0)
		{
			TraverseItem<TAdditionalData, TData> current = elementsToTraverse.Pop();
			Guard.ThrowIf.Argument.IsNull(current, nameof(current));

			// The controller gets only the node and a default second argument, not the additional
			// data set on the parent.
			PostOrderTraverseFlowControllerResult<TAdditionalData, TData> flowControllerResult = traverseFlowController(current.ProductInstanceComposition, default!);
			Guard.ThrowIf.Variable.IsNull(flowControllerResult, nameof(flowControllerResult));

			switch (flowControllerResult.Statement)
			{
				// A skipped node adds nothing to its parent's NestedData, so the parent's builder
				// sees one fewer entry.
				case PostOrderTraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes:
					continue;
				case PostOrderTraverseWithAdditionalDataControlFlowStatement.AlreadyExistedDataForCurrentNode:
					Guard.ThrowIf.Variable.IsNull(flowControllerResult.Data, nameof(flowControllerResult.Data));
					// A ready value for the root ends the walk at once. For any other node, the
					// value goes into the parent's list during this first pass, ahead of every
					// built value, and the node's children are not visited.
					if (current.ParentData is null) return new TraversalResult<TData>(flowControllerResult.Data);
					current.ParentData.Add(flowControllerResult.Data);
					continue;
				case PostOrderTraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes:
					Guard.ThrowIf.Variable.IsNull(flowControllerResult.AdditionalData, nameof(flowControllerResult.AdditionalData));
					// Stored on the item because this node's builder runs only in the second pass.
					current.AdditionalData = flowControllerResult.AdditionalData;
					break;
				default: throw new ArgumentOutOfRangeException(flowControllerResult.Statement.ToString());
			}

			// Cycle checks work as in the preorder walk; a node whose nested instances all close
			// cycles is still built, with an empty NestedData.
			foreach (IReadOnlyProductInstance productInstance in current.ProductInstanceComposition.NestedInstances)
				if (current.Path.Contains(productInstance.Product.ProductId))
				{
					cycleHandler?.Invoke(current.ProductInstanceComposition.GetProduct(), productInstance);
				}
				else
				{
					elementsToTraverse.Push(new TraverseItem<TAdditionalData, TData>(productInstance,
					                                                                 current.Path.Add(current.ProductInstanceComposition.GetProduct().ProductId),
					                                                                 new List<TData>(),
					                                                                 current.NestedData,
					                                                                 default!));
				}

			// Recorded after its children were pushed, so every descendant ends up above it in
			// traversedElements.
			traversedElements.Push(current);
		}

		// Example: parent P has children c1 and c2. The first pass records P, then c2, then c1;
		// popping gives c1, c2, P. So when P is built, its NestedData holds c1 then c2, in
		// NestedInstances order.
		while (traversedElements.Count > 0)
		{
			TraverseItem<TAdditionalData, TData> item = traversedElements.Pop();
			Guard.ThrowIf.Argument.IsNull(item, nameof(item));
			Guard.ThrowIf.Argument.IsNull(item.AdditionalData, nameof(item.AdditionalData));

			TData dataBuilderResult = dataBuilder(item.ProductInstanceComposition, item.NestedData, item.AdditionalData);

			// Only the root has null ParentData, and it is popped last, so its value becomes the
			// result.
			if (item.ParentData is null)
				result = new TraversalResult<TData>(dataBuilderResult);
			else
				item.ParentData.Add(dataBuilderResult);
		}

		return result;
	}

	/// <summary>
	/// Builds the starting path. It is empty when the root is not a product instance; otherwise it
	/// holds the instance's own DataObjectId model id plus the model id of each entry that
	/// RootPathId.Backward yields.
	/// </summary>
	private static ImmutableHashSet<ModelId> GetPath(IReadOnlyProductInstanceComposition productInstanceComposition)
	{
		if (productInstanceComposition is not IReadOnlyProductInstance productInstance)
			return ImmutableHashSet<ModelId>.Empty;

		ImmutableHashSet<ModelId>.Builder builder = ImmutableHashSet.CreateBuilder<ModelId>();

		builder.Add(productInstance.Id.DataObjectId.ModelId);
		foreach (RepositoryObjectId item in productInstance.Id.ContextId.RootPathId.Backward())
			builder.Add(item.ModelId);

		return builder.ToImmutable();
	}
}
