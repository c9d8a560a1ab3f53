using System.CodeDom.Compiler;

namespace Galmeria.ExpressionEvaluator;

[GeneratedCode("T4", "unknown")]
public interface ICustomFunction<out TResult>
    : ICustomFunction, IDocumentableFunction
{
	TResult Evaluate(ExpressionEvaluationContext evaluationContext);

	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [];

	#endregion
}

[GeneratedCode("T4", "unknown")]
public interface ICustomFunction<in TArg1, out TResult>
    : ICustomFunction, IDocumentableFunction
{
	TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1);

	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [typeof(TArg1)];

	#endregion
}

[GeneratedCode("T4", "unknown")]
public interface ICustomFunction<in TArg1, in TArg2, out TResult>
    : ICustomFunction, IDocumentableFunction
{
	TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2);

	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [typeof(TArg1), typeof(TArg2)];

	#endregion
}

[GeneratedCode("T4", "unknown")]
public interface ICustomFunction<in TArg1, in TArg2, in TArg3, out TResult>
    : ICustomFunction, IDocumentableFunction
{
	TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2, TArg3 arg3);

	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [typeof(TArg1), typeof(TArg2), typeof(TArg3)];

	#endregion
}

[GeneratedCode("T4", "unknown")]
public interface ICustomFunction<in TArg1, in TArg2, in TArg3, in TArg4, out TResult>
    : ICustomFunction, IDocumentableFunction
{
	TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4);

	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4)];

	#endregion
}

[GeneratedCode("T4", "unknown")]
public interface ICustomFunction<in TArg1, in TArg2, in TArg3, in TArg4, in TArg5, out TResult>
    : ICustomFunction, IDocumentableFunction
{
	TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, TArg5 arg5);

	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5)];

	#endregion
}

[GeneratedCode("T4", "unknown")]
public interface ICustomFunction<in TArg1, in TArg2, in TArg3, in TArg4, in TArg5, in TArg6, out TResult>
    : ICustomFunction, IDocumentableFunction
{
	TResult Evaluate(ExpressionEvaluationContext evaluationContext, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6);

	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4), typeof(TArg5), typeof(TArg6)];

	#endregion
}
