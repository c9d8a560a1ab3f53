/*
 * Gives every instance id the same localized object-reference text, so ToString never reveals
 * which instance the id points to.
 */
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForInstanceId : ICustomFunction<InstanceId, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, InstanceId value)
    {
        // The value is never read, which is why this method has no null check.
        return Strings.ObjectReference;
    }
}
