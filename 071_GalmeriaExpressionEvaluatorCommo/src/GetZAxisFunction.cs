namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

/// <summary> Represents the function that allows to get transformation Z axis. </summary>
[CustomFunction]
public sealed class GetZAxisFunction : ICustomFunction<TransformationMatrix, Vector3>
{
    public string Name => "GetZAxis";
    public string Description => Strings.GetZAxisDescription;

    /// <summary>
    /// Returns the Z axis direction of the matrix.
    /// </summary>
    public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix target)
    {
        Guard.ThrowIf.Argument.IsNull(target);

        return target.ZAxis();
    }
}
