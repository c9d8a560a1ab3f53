/*
 * Converts a file path value to text for ToString by returning its FullPath as is, after rejecting
 * a null argument.
 */
using Galmeria.CommonValueObjects;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForFilePath : ICustomFunction<FilePath, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringDescription;

    public string Evaluate(ExpressionEvaluationContext evaluationContext, FilePath path)
    {
        Guard.ThrowIf.Argument.IsNull(path);

        // No extra formatting is applied, so the text shows the path exactly as FilePath stores
        // it.
        return path.FullPath;
    }
}
