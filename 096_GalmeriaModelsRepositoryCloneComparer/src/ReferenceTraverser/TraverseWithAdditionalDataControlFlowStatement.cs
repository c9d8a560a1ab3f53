namespace Galmeria.ModelsRepository.Cloning.ReferenceTraverser
{
    /// <summary>
    /// What a reference walk does at the current node.
    /// </summary>
    public enum TraverseWithAdditionalDataControlFlowStatement
    {
        /// <summary>
        /// Stores additional data on the current node and then descends into its references.
        /// </summary>
        SetAdditionalDataToCurrentAndVisitNestedNodes,
        BreakTraverse,
        SkipCurrentWithNestedNodes
    }
}
