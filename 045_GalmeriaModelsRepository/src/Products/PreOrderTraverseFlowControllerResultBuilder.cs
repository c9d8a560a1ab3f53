namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Builder for <see cref="PreOrderTraverseFlowControllerResult{TAdditionalData}" />.
    /// </summary>
    /// <typeparam name="TAdditionalData">The additional temporary data.</typeparam>
    public struct PreOrderTraverseFlowControllerResultBuilder<TAdditionalData>
    {
        /// <summary>
        /// Sets the additional temporary data to the current object and visit nested objects.
        /// </summary>
        /// <param name="data">The additional data that you may set for current object.</param>
        /// <returns>The control flow.</returns>
        public PreOrderTraverseFlowControllerResult<TAdditionalData> SetAdditionalDataToCurrentAndVisitNestedNodes(
            TAdditionalData data)
        {
            // A null check here, repeated in the constructor, so a null fails at the builder call.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            return new PreOrderTraverseFlowControllerResult<TAdditionalData>(data);
        }

        /// <summary>
        /// Skips the current object and doesn't visit its nested objects.
        /// </summary>
        /// <returns>The control flow.</returns>
        public PreOrderTraverseFlowControllerResult<TAdditionalData> SkipCurrentWithNestedNodes()
        {
            // Skipping cuts off the whole subtree of the current node, unlike BreakTraverse, which
            // stops the traversal entirely.
            return new PreOrderTraverseFlowControllerResult<TAdditionalData>(
                PreOrderTraverseWithAdditionalDataControlFlowStatement.SkipCurrentWithNestedNodes);
        }

        /// <summary>
        /// Stops traverse.
        /// </summary>
        /// <returns>The control flow.</returns>
        public PreOrderTraverseFlowControllerResult<TAdditionalData> BreakTraverse()
        {
            // Break carries no additional data and ends the traversal, not just the current
            // branch.
            return new PreOrderTraverseFlowControllerResult<TAdditionalData>(
                PreOrderTraverseWithAdditionalDataControlFlowStatement.BreakTraverse);
        }
    }
}
