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
		/// Cache of constructed conversion methods keyed by source, target and context type.
		/// </summary>
		private readonly ConcurrentDictionary<TypesTrio, MethodInfo> _conversionMethodInfos  = new ();

		public CustomConversionTableWithFixedMethodName(string conversionMethodName, ReadOnlyList<IValueTypeConverter> converters)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(converters.IsValid, nameof(converters));
			Guard.ThrowIf.Argument.IsNullOrEmpty(conversionMethodName);
			_conversionMethodName = conversionMethodName;
			// Only the From/To pairs of the supplied converters are recorded as allowed
			// conversions.
			_allowedConversions = converters.ToConstantSet(c=>(c.From, c.To));
		}

		private readonly record struct TypesTrio(Type FromType, Type ToType, Type ContextType);
	}
}
