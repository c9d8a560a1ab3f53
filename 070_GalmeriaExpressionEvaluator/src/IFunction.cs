/*
 * A logical expression that also carries a string Identifier.
 */
namespace Galmeria.ExpressionEvaluator;

public interface IFunction
        : ILogicalExpression
{
    string Identifier { get; }
}
