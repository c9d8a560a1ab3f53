namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Represents a result of <see cref="PostOrderTraverseFlowControllerWithAdditionalData{TAdditionalData,TData}" /> execution.
    /// </summary>
    /// <typeparam name="TAdditionalData">The additional temporary data.</typeparam>
    /// <typeparam name="TData">The target data.</typeparam>
    public sealed class PostOrderTraverseFlowControllerResult<TAdditionalData, TData>
    {
        /// <summary>
        /// A statement-only result leaves both Data and AdditionalData at default.
        /// </summary>
        internal PostOrderTraverseFlowControllerResult(PostOrderTraverseWithAdditionalDataControlFlowStatement statement)
        {
            Statement = statement;
        }

        /// <summary>
        /// Target data always implies AlreadyExistedDataForCurrentNode and leaves AdditionalData at
        /// default.
        /// </summary>
        internal PostOrderTraverseFlowControllerResult(TData data)
            : this(PostOrderTraverseWithAdditionalDataControlFlowStatement.AlreadyExistedDataForCurrentNode)
        {
            // Null is rejected, so Data is non-null for this statement.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            Data = data;
        }

        /// <summary>
        /// Additional data always implies SetAdditionalDataToCurrentAndVisitNestedNodes and leaves
        /// Data at default. At most one of Data and AdditionalData is ever set. If TAdditionalData
        /// and TData are the same type, these two overloads become ambiguous.
        /// </summary>
        internal PostOrderTraverseFlowControllerResult(TAdditionalData data)
            : this(PostOrderTraverseWithAdditionalDataControlFlowStatement
                .SetAdditionalDataToCurrentAndVisitNestedNodes)
        {
            // Null is rejected, so AdditionalData is non-null for this statement.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            AdditionalData = data;
        }

        /// <summary>
        /// The control flow statement.
        /// </summary>
        public PostOrderTraverseWithAdditionalDataControlFlowStatement Statement { get; }

        /// <summary>
        /// The target data.
        /// </summary>
        public TData? Data { get; }

        /// <summary>
        /// The additional temporary data.
        /// </summary>
        public TAdditionalData? AdditionalData { get; }
    }
}
