namespace Galmeria.ExpressionEvaluator;

/// <summary>
/// Non-generic base of the generated ICustomFunction&lt;…&gt; interfaces, so that functions of any
/// signature can be listed together.
/// </summary>
public interface ICustomFunction
        : IDocumentableFunction
{
}
