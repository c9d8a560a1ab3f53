namespace Galmeria.ExpressionEvaluator;

/// <summary>
/// Non-generic base of the generated IBuiltInFunction&lt;…&gt; interfaces, so that functions of any
/// signature can be listed together.
/// </summary>
public interface IBuiltInFunction
        : IDocumentableFunction
{
}
