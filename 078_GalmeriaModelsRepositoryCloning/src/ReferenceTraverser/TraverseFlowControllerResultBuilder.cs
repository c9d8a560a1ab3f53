/*
 * Gives code outside this assembly a way to build traversal results, since their constructors are
 * internal. One factory attaches data and continues into nested nodes; the other two either skip
 * the current node together with its nested ones or stop the traversal, and both leave the data at
 * its default.
 */
namespace Galmeria.ModelsRepository.Cloning.ReferenceTraverser
{
    public static class TraverseFlowControllerResultBuilder<TAdditionalData>
    {
        public static TraverseFlowControllerResult<TAdditionalData>
            SetAdditionalDataToCurrentAndVisitNestedNodes(TAdditionalData data)
        {
            return new TraverseFlowControllerResult<TAdditionalData>(data);
        }

        public static TraverseFlowControllerResult<TAdditionalData> SkipCurrentWithNestedNodes()
        {
            return new TraverseFlowControllerResult<TAdditionalData>(TraverseWithAdditionalDataControlFlowStatement
                                                                         .SkipCurrentWithNestedNodes);
        }

        public static TraverseFlowControllerResult<TAdditionalData> BreakTraverse()
        {
            return new TraverseFlowControllerResult<TAdditionalData>(
                TraverseWithAdditionalDataControlFlowStatement.BreakTraverse);
        }
    }
}
