namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Builder for <see cref="PostOrderTraverseFlowControllerResult{T}" />.
    /// </summary>
    /// <typeparam name="T">The concrete data which you may set to current object.</typeparam>
    public struct PostOrderTraverseFlowControllerResultBuilder<T>
    {
        /// <summary>
        /// Skips the current object and doesn't visit its nested objects.
        /// </summary>
        /// <returns>The control flow.</returns>
        public PostOrderTraverseFlowControllerResult<T> SkipCurrentWithNestedNodes()
        {
            // A stateless builder, so results differ only by the statement passed in.
            return new PostOrderTraverseFlowControllerResult<T>(
                PostOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes);
        }

        /// <summary>
        /// Just returns that it is visit nested objects.
        /// </summary>
        /// <returns>The control flow.</returns>
        public PostOrderTraverseFlowControllerResult<T> VisitNestedNodes()
        {
            // Visiting nested nodes carries no data for the current node.
            return new PostOrderTraverseFlowControllerResult<T>(PostOrderTraverseControlFlowStatement.VisitNestedNodes);
        }

        /// <summary>
        /// Returns the current object is already processed.
        /// </summary>
        /// <param name="data">The data for current object.</param>
        /// <returns>The control flow.</returns>
        public PostOrderTraverseFlowControllerResult<T> AlreadyExistedDataForCurrentNode(T data)
        {
            // Null is rejected before the result is built, so AlreadyExistedDataForCurrentNode
            // always carries data.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            return new PostOrderTraverseFlowControllerResult<T>(data);
        }
    }
}
