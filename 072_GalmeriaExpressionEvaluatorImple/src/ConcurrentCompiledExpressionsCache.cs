/*
 * Caches compiled expressions for the application lifetime scope, keyed by the expression text
 * together with its DependentTypes. Several threads can add and read entries concurrently.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;


using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

namespace Galmeria.ExpressionEvaluator.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentCompiledExpressionsCache : IConcurrentCompiledExpressionsCache
{
	public void AddCompiledExpression(string expression, DependentTypes dependentTypes, ICompiledExpression compiledExpression)
	{
		Guard.ThrowIf.Argument.IsNull(dependentTypes);
		Guard.ThrowIf.Argument.IsNull(expression);
		Guard.ThrowIf.Argument.IsNull(compiledExpression);

		// TryAdd keeps the entry that is already stored when two threads compile the same key, so
		// the first compiled expression to arrive wins.
		_compiledExpressionsCache.TryAdd(new ExpressionWithDependentTypes(expression, dependentTypes), compiledExpression);
	}

	public bool TryGetCompiledExpression(string expression, DependentTypes dependentTypes, [MaybeNullWhen(false)] out ICompiledExpression compiledExpression)
	{
		Guard.ThrowIf.Argument.IsNull(dependentTypes);
		Guard.ThrowIf.Argument.IsNull(expression);

		return _compiledExpressionsCache.TryGetValue(new ExpressionWithDependentTypes(expression, dependentTypes), out compiledExpression);
	}


	/// <summary>
	/// The record's value equality makes two keys equal when the strings match and both
	/// DependentTypes compare equal under their own Equals.
	/// </summary>
	private sealed record ExpressionWithDependentTypes(string Expression, DependentTypes DependentTypes);

	private readonly ConcurrentDictionary<ExpressionWithDependentTypes, ICompiledExpression> _compiledExpressionsCache = new();
}
