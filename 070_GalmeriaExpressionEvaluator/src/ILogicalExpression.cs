namespace Galmeria.ExpressionEvaluator;

/// <summary>
/// What a parsed formula is: a single function call (<see cref="IFunction"/>) or any other
/// expression (<see cref="IUsualExpression"/>).
/// </summary>
public interface ILogicalExpression
{
}
