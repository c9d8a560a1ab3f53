using System.CodeDom.Compiler;

namespace Galmeria.ExpressionEvaluator;

[GeneratedCode("T4", "unknown")]
public interface IBuiltInFunction<in TArg1, out TResult>
    : IBuiltInFunction, IDocumentableFunction
{
	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [typeof(TArg1)];

	#endregion
}

[GeneratedCode("T4", "unknown")]
public interface IBuiltInFunction<in TArg1, in TArg2, out TResult>
    : IBuiltInFunction, IDocumentableFunction
{
	#region IDocumentableFunction

	Type IDocumentableFunction.ReturnType => typeof(TResult);
	Type[] IDocumentableFunction.ParameterTypes => [typeof(TArg1), typeof(TArg2)];

	#endregion
}
