/*
 * Turns a conversion expression into a typed delegate through ToLambda and pairs it with the state
 * creator in a CompiledExpression. An exception from ToLambda, or a null result, gives false with
 * a null out value.
 */
using NCalc;

namespace Galmeria.ExpressionEvaluator.Implementation;

/// <summary>
/// Represents a compiler of the expression.
/// </summary>
internal sealed class ExpressionCompiler<TState, TReturn>
    : IExpressionCompiler
    where TState : class
{
    #region IExpressionCompiler implementation

    public bool TryCompileExpression(Func<ExpressionEvaluationContext, object> stateCreator, CustomConversionExpression expression, [MaybeNullWhen(false)] out ICompiledExpression? compiledExpression)
    {
        Guard.ThrowIf.Argument.IsNull(stateCreator);
        Guard.ThrowIf.Argument.IsNull(expression);

        compiledExpression = null;
        Func<TState, TReturn>? method;

        try
        {
            method = expression.ToLambda<TState, TReturn>();
        }
        catch (Exception)
        {
            return false;
        }
        
        if (method is null)
        {
            return false;
        }

        // The cast succeeds only if the creator's delegate is compatible with
        // Func<ExpressionEvaluationContext, TState>; it lies outside the try, so a failure here is
        // not turned into false.
        compiledExpression = new CompiledExpression<TState, TReturn>((Func<ExpressionEvaluationContext, TState>)stateCreator, method);

        return true;
    }

    #endregion
}
