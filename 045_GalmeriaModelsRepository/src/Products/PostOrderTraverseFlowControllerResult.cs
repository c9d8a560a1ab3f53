namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Represents a result of <see cref="PostOrderTraverseFlowController{T}" /> execution.
    /// </summary>
    /// <typeparam name="T">The target data.</typeparam>
    public sealed class PostOrderTraverseFlowControllerResult<T>
    {
        /// <summary>
        /// A statement-only result carries no data, so Data stays default.
        /// </summary>
        internal PostOrderTraverseFlowControllerResult(PostOrderTraverseControlFlowStatement statement)
        {
            Statement = statement;
        }

        /// <summary>
        /// Supplying data always sets the statement to AlreadyExistedDataForCurrentNode, so a data
        /// result can never carry another statement.
        /// </summary>
        internal PostOrderTraverseFlowControllerResult(T data)
            : this(PostOrderTraverseControlFlowStatement.AlreadyExistedDataForCurrentNode)
        {
            // Null data is rejected, so Data is non-null whenever the statement came from this
            // constructor.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            Data = data;
        }

        /// <summary>
        /// The control flow statement.
        /// </summary>
        public PostOrderTraverseControlFlowStatement Statement { get; }

        /// <summary>
        /// The target data.
        /// </summary>
        public T? Data { get; }
    }
}
