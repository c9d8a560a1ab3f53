/*
 * Declares pre-order and post-order walks over product instance compositions, steered by delegates
 * the caller supplies. In a pre-order walk, the flow controller returns a statement for each
 * composition that decides whether to descend, skip that subtree or stop. A post-order walk builds
 * each node's data from the data of its nested instances through a data builder and returns a
 * TraversalResult. The variants with TAdditionalData give the controller an extra value that it
 * can set for the current node. Each method also takes an optional CycleHandler, which defaults to
 * null.
 */
namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Receives the parent product and the composition treated as cyclic; when the traversal
    /// methods get their default of null, no handler is called.
    /// </summary>
    public delegate void CycleHandler(IReadOnlyProduct parentProduct, IReadOnlyProductInstanceComposition cyclicProductInstanceComposition);

    /// <summary>
    /// The returned statement decides, per composition, whether its nested nodes are visited or
    /// skipped, or whether the walk ends.
    /// </summary>
    public delegate PreOrderTraverseControlFlowStatement PreOrderTraverseFlowController(IReadOnlyProductInstanceComposition productInstanceComposition);

    /// <summary>
    /// Besides the composition, the controller gets the current additional data and a builder used
    /// to create its result; the possible statements are those of
    /// PreOrderTraverseWithAdditionalDataControlFlowStatement.
    /// </summary>
    public delegate PreOrderTraverseFlowControllerResult<TAdditionalData> PreOrderTraverseFlowController<TAdditionalData>(IReadOnlyProductInstanceComposition productInstanceComposition,
                                                                                                                           TAdditionalData additionalData,
                                                                                                                           PreOrderTraverseFlowControllerResultBuilder<TAdditionalData> flowControllerResultBuilder);

    /// <summary>
    /// A post-order controller gets no additional data argument, only the composition and a result
    /// builder.
    /// </summary>
    public delegate PostOrderTraverseFlowControllerResult<T> PostOrderTraverseFlowController<T>(IReadOnlyProductInstanceComposition productInstanceComposition,
                                                                                                 PostOrderTraverseFlowControllerResultBuilder<T> flowControllerResultBuilder);

    public delegate PostOrderTraverseFlowControllerResult<TAdditionalData, TData> PostOrderTraverseFlowController<TAdditionalData, TData>(IReadOnlyProductInstanceComposition productInstanceComposition,
                                                                                                                                           PostOrderTraverseFlowControllerResultBuilder<TAdditionalData, TData> flowControllerResultBuilder);

    /// <summary>
    /// Builds a node's value from the composition and the values already built for its nested
    /// instances. Nested values must therefore exist first, which is why this pairs with post-order
    /// walks.
    /// </summary>
    public delegate T ProductInstanceDataBuilder<T>(IReadOnlyProductInstanceComposition productInstanceComposition,
                                       IReadOnlyList<T> nestedInstancesData);

    /// <summary>
    /// Takes an instance rather than a composition. The in modifier on TAdditionalData lets a
    /// builder written for a base type of the additional data serve a traversal whose additional
    /// data is a derived type.
    /// </summary>
    public delegate TData ProductInstanceDataBuilder<in TAdditionalData, TData>(IReadOnlyProductInstance productInstance,
                                                                               IReadOnlyList<TData> nestedInstancesData,
                                                                               TAdditionalData additionalData);

    public interface IProductTraverser
    {
        void PreorderTraversal(IReadOnlyProductInstanceComposition productInstanceComposition,
                               PreOrderTraverseFlowController traverseFlowController,
                               CycleHandler? cycleHandler = null);

        void PreorderTraversal<TAdditionalData>(IReadOnlyProductInstanceComposition productInstanceComposition,
                                                TAdditionalData initialAdditionalData,
                                                PreOrderTraverseFlowController<TAdditionalData> traverseFlowController,
                                                CycleHandler? cycleHandler = null);

        /// <summary>
        /// Starts from any composition and takes a CompositionDataBuilder; the overload below
        /// starts from a product instance and takes a ProductInstanceDataBuilder instead.
        /// </summary>
        TraversalResult<T> PostorderTraversal<T>(IReadOnlyProductInstanceComposition productInstanceComposition,
                                                 PostOrderTraverseFlowController<T> traverseFlowController,
                                                 CompositionDataBuilder<T> dataBuilder,
                                                 CycleHandler? cycleHandler = null);

        TraversalResult<T> PostorderTraversal<T>(IReadOnlyProductInstance productInstance,
                                                 PostOrderTraverseFlowController<T> traverseFlowController,
                                                 ProductInstanceDataBuilder<T> dataBuilder,
                                                 CycleHandler? cycleHandler = null);

        /// <summary>
        /// Same pair of entry points as above, with additional data passed to the builder.
        /// </summary>
        TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(IReadOnlyProductInstanceComposition productInstanceComposition,
                                                                          PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
                                                                          CompositionDataBuilder<TAdditionalData, TData> dataBuilder,
                                                                          CycleHandler? cycleHandler = null);

        TraversalResult<TData> PostorderTraversal<TAdditionalData, TData>(IReadOnlyProductInstance productInstance,
                                                                          PostOrderTraverseFlowController<TAdditionalData, TData> traverseFlowController,
                                                                          ProductInstanceDataBuilder<TAdditionalData, TData> dataBuilder,
                                                                          CycleHandler? cycleHandler = null);
    }

    /// <summary>
    /// Statements a pre-order controller without additional data can return.
    /// </summary>
    public enum PreOrderTraverseControlFlowStatement
    {
        VisitNestedNodes,
        BreakTraverse,
        SkipCurrentWithNestedNodes,
    }

    /// <summary>
    /// Post-order statements carry no break; AlreadyExistedDataForCurrentNode takes its place.
    /// </summary>
    public enum PostOrderTraverseControlFlowStatement
    {
        VisitNestedNodes,
        AlreadyExistedDataForCurrentNode,
        SkipCurrentWithNestedNodes,
    }

    /// <summary>
    /// Pre-order statements when additional data is used; the first statement both stores the data
    /// for the current node and descends.
    /// </summary>
    public enum PreOrderTraverseWithAdditionalDataControlFlowStatement
    {
        SetAdditionalDataToCurrentAndVisitNestedNodes,
        BreakTraverse,
        SkipCurrentWithNestedNodes
    }

    /// <summary>
    /// Post-order statements when additional data is used, mirroring the three post-order
    /// statements above.
    /// </summary>
    public enum PostOrderTraverseWithAdditionalDataControlFlowStatement
    {
        SetAdditionalDataToCurrentAndVisitNestedNodes,
        AlreadyExistedDataForCurrentNode,
        SkipCurrentWithNestedNodes
    }
}
