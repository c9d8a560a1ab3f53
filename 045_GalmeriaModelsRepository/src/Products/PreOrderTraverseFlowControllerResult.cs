namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Represents a result of <see cref="PreOrderTraverseFlowControllerWithAdditionalData{TAdditionalData}" /> execution.
    /// </summary>
    /// <typeparam name="TAdditionalData">The additional temporary data.</typeparam>
    public sealed class PreOrderTraverseFlowControllerResult<TAdditionalData>
    {
        /// <summary>
        /// Used for skip and break, where AdditionalData stays default.
        /// </summary>
        internal PreOrderTraverseFlowControllerResult(PreOrderTraverseWithAdditionalDataControlFlowStatement statement)
        {
            Statement = statement;
        }

        /// <summary>
        /// Supplying additional data always sets the statement to
        /// SetAdditionalDataToCurrentAndVisitNestedNodes.
        /// </summary>
        internal PreOrderTraverseFlowControllerResult(TAdditionalData data)
            : this(PreOrderTraverseWithAdditionalDataControlFlowStatement
                .SetAdditionalDataToCurrentAndVisitNestedNodes)
        {
            // Null is rejected, so AdditionalData is non-null exactly when that statement was
            // built from data.
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));

            AdditionalData = data;
        }

        /// <summary>
        /// The control flow statement.
        /// </summary>
        public PreOrderTraverseWithAdditionalDataControlFlowStatement Statement { get; }

        /// <summary>
        /// The additional temporary data.
        /// </summary>
        public TAdditionalData? AdditionalData { get; }
    }
}
