/*
 * Rewrites an expression's numbered placeholders so that only the dependencies it actually uses
 * remain, renumbered in the order they first appear. Pooled arrays hold the rebuilt text and the
 * new dependency order, and a pooled dictionary maps each dependency to its new index.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel;


using Galmeria.CollectionsObjectPools;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;

using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Extensions;

namespace Galmeria.ExpressionEvaluator.Implementation;

[Localizable(false)]
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentDependencyRemover : IConcurrentDependencyRemover
{
	public string CleanupDependencies<TItem>(string expression, ConstantList<TItem> dependencies, out ConstantList<TItem> cleanedDependencies) where TItem : IEquatable<TItem>
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid);
		Guard.ThrowIf.Argument.IsNull(expression);

		// The rented buffers may be larger than requested and hold stale data, so only the
		// positions that have been written are ever read back.
		using var handler1 = ArrayPoolExtensions.GetHandler(ArrayPool<TItem>.Shared, dependencies.Count, out var newTypes, false);
		using var handler2 = DictionaryPool<TItem, int>.Instance.GetHandler(out var typeMap);
		// Each placeholder takes at least three input characters and its new index has no more
		// digits than dependencies.Count, so this bounds the output length.
		var maxExtraDigits = dependencies.Count.ToString().Length - 1;
		using var handler3 = ArrayPoolExtensions.GetHandler(ArrayPool<char>.Shared, expression.Length + expression.Length / 3 * maxExtraDigits, out var newExpressionSpan, false);
		var typeNumber = 0;
		var cleanedBufferPosition = 0;
		var expressionPosition = 0;

		while (expressionPosition < expression.Length)
		{
			if (expression[expressionPosition] is not '{')
				newExpressionSpan[cleanedBufferPosition++] = expression[expressionPosition];
			else
			{
				newExpressionSpan[cleanedBufferPosition++] = '{';
				// An escaped "{{" is copied through as two braces and is not treated as a
				// placeholder.
				if (expressionPosition + 1 < expression.Length && expression[expressionPosition + 1] is '{')
				{
					expressionPosition += 2;
					newExpressionSpan[cleanedBufferPosition++] = '{';
					continue;
				}

				expressionPosition++;
				var from = expressionPosition;
				while (expression[expressionPosition] is not '}')
					expressionPosition++;
				var slice = expression.AsSpan(from, expressionPosition - from);
				// Placeholder text that is not an integer throws, so a call such as "{x}" fails
				// instead of returning a rewritten string.
				if (!int.TryParse(slice, out var index))
					throw new ArgumentException($"Variable {slice} is not an integer.");

				var type = dependencies[index];
				// Indexes are assigned on first sight. For dependencies [A,B,C], "{2}+{0}*{2}"
				// becomes "{0}+{1}*{0}" with the cleaned list [C,A].
				if (!typeMap.TryGetValue(type, out var newIndex))
				{
					newIndex = typeNumber;
					typeMap[type] = newIndex;					
					newTypes[typeNumber++] = type;
				}
				// TryFormat writes the new index's digits directly into the buffer, which the
				// length bound above leaves room for.
				cleanedBufferPosition += newIndex.TryFormat(newExpressionSpan.AsSpan(cleanedBufferPosition), out var written) ? written : default;
				newExpressionSpan[cleanedBufferPosition++] = '}';
			}
			expressionPosition++;
		}

		// When every dependency is used, the original text and list are returned unchanged, even
		// if first use would have reordered them. "{1}+{0}" with two dependencies therefore stays
		// as it is.
		if (typeNumber == dependencies.Count)
		{
			cleanedDependencies = dependencies;
			return expression;
		}

		var dependenciesBuilder = ConstantList.CreateBuilder<TItem>(typeNumber);
		for (var counter = 0; counter < typeNumber; counter++)
			dependenciesBuilder.Add(newTypes[counter]);
		cleanedDependencies = dependenciesBuilder.MoveToConstant();
		// The used prefix is copied into a new string before the disposal of the handlers returns
		// the buffer to the pool.
		return string.Create(cleanedBufferPosition, newExpressionSpan, (dest, src) => src.AsSpan(0, dest.Length).CopyTo(dest));
	}
}
