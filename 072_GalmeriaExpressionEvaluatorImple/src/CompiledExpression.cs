/*
 * Wraps a compiled function with the step that builds its state. Invoke turns an evaluation
 * context into a TState and then runs the function on that state.
 */
using System;


namespace Galmeria.ExpressionEvaluator.Implementation;

internal sealed class CompiledExpression<TState, TReturn> : ICompiledExpression where TState : class
{
	public CompiledExpression(Func<ExpressionEvaluationContext, TState> stateCreator, Func<TState, TReturn> function)
	{
		Guard.ThrowIf.Argument.IsNull(function);
		Guard.ThrowIf.Argument.IsNull(stateCreator);

		_function = function;
		_stateCreator = stateCreator;
	}

	public object Invoke(ExpressionEvaluationContext evaluationContext)
	{
		Guard.ThrowIf.Argument.IsNull(evaluationContext);

		var state = _stateCreator(evaluationContext);
		var result = _function(state);

		// A null result throws, so Invoke never returns null to its callers.
		Guard.ThrowIf.Variable.IsNull(result);

		return result;
	}

	private readonly Func<TState, TReturn> _function;

	private readonly Func<ExpressionEvaluationContext, TState> _stateCreator;
}
