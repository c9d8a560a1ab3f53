namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents a expression which contains the logical expression.
/// </summary>
internal sealed class UsualExpression : IUsualExpression, ILogicalExpression
{
}
