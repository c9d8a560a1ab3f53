namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents a function arguments.
/// </summary>
internal sealed class Function : IFunction, ILogicalExpression
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Function"/> class.
    /// </summary>
    public Function(string identifier)
    {
        // A null identifier is rejected here, so Identifier is never null afterwards.
        Guard.ThrowIf.Argument.IsNull(identifier);

        Identifier = identifier;
    }

    /// <summary>
    /// Represents the current <see cref="ICustomFunction"/> identifier.
    /// </summary>
    public string Identifier { get; }
}
