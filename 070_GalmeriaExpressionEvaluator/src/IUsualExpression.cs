namespace Galmeria.ExpressionEvaluator;

/// <summary>
/// A parsed formula that is not a single function call.
/// </summary>
public interface IUsualExpression
        : ILogicalExpression
{
}
