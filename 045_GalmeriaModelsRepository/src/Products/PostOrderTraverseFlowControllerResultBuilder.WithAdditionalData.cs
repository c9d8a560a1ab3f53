namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Builder for <see cref="PostOrderTraverseFlowControllerResult{TAdditionalData,TData}" />.
    /// </summary>
    /// <typeparam name="TAdditionalData">The additional temporary data.</typeparam>
    /// <typeparam name="TData">The target data.</typeparam>
    public struct PostOrderTraverseFlowControllerResultBuilder<TAdditionalData, TData>
    {
        /// <summary>
        /// Skips the current object and doesn't visit its nested objects.
        /// </summary>
        /// <returns>The control flow.</returns>
        public PostOrderTraverseFlowControllerResult<TAdditionalData, TData> SkipCurrentWithNestedNodes()
        {
            // The builder holds no state, so default(builder) works as well as new.
            return new PostOrderTraverseFlowControllerResult<TAdditionalData, TData>(
                PostOrderTraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes);
        }

        /// <summary>
        /// Returns the current object is already processed.
        /// </summary>
        /// <param name="data">The data for current object.</param>
        /// <returns>The control flow.</returns>
        public PostOrderTraverseFlowControllerResult<TAdditionalData, TData> AlreadyExistedDataForCurrentNode(
            TData data)
        {
            // Checked here and again in the result constructor, so a null fails at the builder
            // call.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            // The TData overload of the constructor is chosen, which fixes the statement to
            // AlreadyExistedDataForCurrentNode.
            return new PostOrderTraverseFlowControllerResult<TAdditionalData, TData>(data);
        }

        /// <summary>
        /// Sets the temporary additional data to current object and visit nested objects.
        /// </summary>
        /// <param name="additionalData">The additional data for current object.</param>
        /// <returns>The control flow.</returns>
        public PostOrderTraverseFlowControllerResult<TAdditionalData, TData>
            SetAdditionalDataToCurrentAndVisitNestedNodes(TAdditionalData additionalData)
        {
            // A null check at the builder boundary, repeated in the constructor.
            Guard.ThrowIf.Argument.IsNull(additionalData, nameof(additionalData));

            // The TAdditionalData overload of the constructor is chosen, which fixes the statement
            // so that nested nodes are visited.
            return new PostOrderTraverseFlowControllerResult<TAdditionalData, TData>(additionalData);
        }
    }
}
