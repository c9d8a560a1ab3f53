/*
 * Answers an NCalc conversion-table lookup. A type pair gets a method only if a registered
 * converter covers it, and that method is the context type's generic conversion method with the
 * configured name, closed over the pair and cached per triple.
 */
using System.Reflection;
using System.Collections.Concurrent;
using Galmeria.ExpressionEvaluator;
using Galmeria.Collections.WriteProtected.Constant.Set;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ExpressionEvaluator.Implementation
{
	internal sealed class CustomConversionTableWithFixedMethodName:NCalc.ICustomConversionTable
	{
		private readonly ConstantSet<(Type From, Type To)> _allowedConversions;
		private readonly string _conversionMethodName;
		/// <summary>
		/// The context type is part of the key because the same pair resolved on different context
		/// types gives different methods.
		/// </summary>
		private readonly ConcurrentDictionary<TypesTrio, MethodInfo> _conversionMethodInfos  = new ();

		public CustomConversionTableWithFixedMethodName(string conversionMethodName, ReadOnlyList<IValueTypeConverter> converters)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(converters.IsValid, nameof(converters));
			Guard.ThrowIf.Argument.IsNullOrEmpty(conversionMethodName);
			_conversionMethodName = conversionMethodName;
			// One (From, To) entry per converter; converters sharing a pair collapse into one
			// entry.
			_allowedConversions = converters.ToConstantSet(c=>(c.From, c.To));
		}

		public bool TryGetConversionMethod(Type fromType, Type toType, Type contextType, [MaybeNullWhen(false)] out MethodInfo methodInfo)
		{
			Guard.ThrowIf.Argument.IsNull(fromType);
			Guard.ThrowIf.Argument.IsNull(toType);
			Guard.ThrowIf.Argument.IsNull(contextType);

			// Only pairs that a registered converter covers; the context type's generic conversion
			// method is closed over the pair once and then taken from the cache.
			if (!_allowedConversions.Contains((fromType, toType)))
			{
				methodInfo = null;
				return false;
			}

			methodInfo = _conversionMethodInfos.GetOrAdd(new TypesTrio(fromType, toType, contextType),
				trio => TypeMemberAccessHelper.GetGenericConvertMethod(trio.ContextType, _conversionMethodName).MakeGenericMethod(trio.FromType, trio.ToType));
			return true;
		}

		private readonly record struct TypesTrio(Type FromType, Type ToType, Type ContextType);
	}
}
