/*
 * Carries a traversal decision and, only when built from data, the additional data to attach,
 * which fixes the statement to SetAdditionalDataToCurrentAndVisitNestedNodes; results built from a
 * bare statement leave AdditionalData at its default.
 */
namespace Galmeria.ModelsRepository.Cloning.ReferenceTraverser
{
    public sealed class TraverseFlowControllerResult<TAdditionalData>
    {
        internal TraverseFlowControllerResult(TraverseWithAdditionalDataControlFlowStatement statement)
        {
            Statement = statement;
        }

        internal TraverseFlowControllerResult(TAdditionalData data)
            : this(TraverseWithAdditionalDataControlFlowStatement.SetAdditionalDataToCurrentAndVisitNestedNodes)
        {
            AdditionalData = data;
        }

        public TraverseWithAdditionalDataControlFlowStatement Statement { get; }

        public TAdditionalData AdditionalData { get; }
    }
}
