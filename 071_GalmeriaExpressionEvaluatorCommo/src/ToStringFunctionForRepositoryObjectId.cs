/*
 * Returns the same localized object-reference text for every repository object id, matching the
 * instance-id formatter. The id's own value is never shown.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForRepositoryObjectId : ICustomFunction<RepositoryObjectId, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, RepositoryObjectId value)
    {
        // The value is unused, so no null check is done.
        return Strings.ObjectReference;
    }
}
