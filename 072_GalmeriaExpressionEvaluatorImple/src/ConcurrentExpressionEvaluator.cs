/*
 * Compiles and evaluates NCalc expressions against an evaluation context and caches each compiled
 * result by expression and dependent types. On a cache miss, the placeholders are replaced with
 * generated property names. A state type is then built from the context, the custom functions and
 * the converters, and a compiler is closed over that state type and the target type. Failures in
 * compilation or invocation are turned into false results rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using NCalc;

using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ExpressionEvaluator.Implementation;

[Localizable(false)]
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentExpressionEvaluator : IConcurrentExpressionEvaluator
{
	public ConcurrentExpressionEvaluator(IConcurrentCustomFunctionsSchema customFunctionsSchema, IValueTypeConvertersSchema valueTypeConvertersSchema
			, IConcurrentTypeBuilder typeBuilder, IConcurrentCompiledExpressionsCache compiledExpressionsCache, IConcurrentPropertyNameProvider propertyNameProvider)
	{
		Guard.ThrowIf.Argument.IsNull(valueTypeConvertersSchema);
		Guard.ThrowIf.Argument.IsNull(customFunctionsSchema);
		Guard.ThrowIf.Argument.IsNull(propertyNameProvider);
		Guard.ThrowIf.Argument.IsNull(typeBuilder);
		Guard.ThrowIf.Argument.IsNull(compiledExpressionsCache);

		_functions = customFunctionsSchema.CustomFunctions;
		_typeBuilder = typeBuilder;
		_compiledExpressionsCache = compiledExpressionsCache;
		_propertyNameProvider = propertyNameProvider;

		// The converter list is materialised once, so the state types built by the type builder
		// and the NCalc conversion table share the same converters.
		var valueTypeConverters = valueTypeConvertersSchema.Converters.ToReadOnly();
		_convertersCollection = new ValueTypeConvertersCollection(valueTypeConverters);
		_conversionTable = new CustomConversionTableWithFixedMethodName(ConversionMethodName, valueTypeConverters);
	}

	public bool TryCompile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType)
	{
		Guard.ThrowIf.Argument.IsNull(expression);
		Guard.ThrowIf.Argument.IsNull(evaluationContext);
		Guard.ThrowIf.Argument.IsNull(targetType);

		// A blank expression is not compiled. It counts as valid only when a string is wanted.
		if (string.IsNullOrWhiteSpace(expression))
			return targetType == typeof(string);

		try
		{

			// Any exception thrown while compiling, including format errors from placeholder
			// substitution, becomes false.
			GetFromCacheOrCompile(expression, evaluationContext, targetType);
		}
		catch (Exception)
		{
			return false;
		}

		return true;
	}

	public bool TryEvaluate(string expression, ExpressionEvaluationContext evaluationContext, Type targetType, [MaybeNullWhen(false)] out object result)
	{
		Guard.ThrowIf.Argument.IsNull(expression);
		Guard.ThrowIf.Argument.IsNull(evaluationContext);
		Guard.ThrowIf.Argument.IsNull(targetType);

		result = null;
		if (string.IsNullOrWhiteSpace(expression))
		{
			// A blank expression evaluates to itself, so "  " with a string target yields "  ".
			result = expression;
			return targetType == typeof(string);
		}

		try
		{
			var compiled = GetFromCacheOrCompile(expression, evaluationContext, targetType);

			result = compiled.Invoke(evaluationContext);
		}

		catch (Exception)
		{
			return false;
		}

		// A double or float result that is NaN or infinite is rejected, and result is reset to
		// null.
		if (IsValidValue(result))
			return true;

		result = null;
		return false;
	}

	public bool TryGetLogicalExpression(string expression, [MaybeNullWhen(false)] out ILogicalExpression logicalExpression)
	{
		Guard.ThrowIf.Argument.IsNull(expression);
		try
		{
			var compiled = NCalc.Expression.Compile(expression, true);
			// An expression that parses to a single function call is reported by its identifier.
			// Everything else is reported as a usual expression.
			logicalExpression = compiled is NCalc.Domain.Function function ? new Function(function.Identifier.Name) : new UsualExpression();
			return true;
		}
		catch (Exception)
		{
			logicalExpression = null;
			return false;
		}
	}


	private static bool IsValidValue(object value)
	{
		return value switch
		{
			double =>
				!(double.IsNaN((double)value) || double.IsInfinity((double)value)),

			float =>
				!(float.IsNaN((float)value) || float.IsInfinity((float)value)),

			_ => true
		};
	}

	private ICompiledExpression GetFromCacheOrCompile(string expression, ExpressionEvaluationContext evaluationContext, Type targetType)
	{
		// The cache key depends on both the context and the target type, so the same text compiled
		// for a different target is compiled again.
		var dependentTypes = new DependentTypes(evaluationContext, targetType);
		if (_compiledExpressionsCache.TryGetCompiledExpression(expression, dependentTypes, out var compiledExpression))
			return compiledExpression;

		// OverflowProtection is passed to NCalc, and the custom table routes conversions through
		// the method named by ConversionMethodName.
		var ncalcExpression = new NCalc.CustomConversionExpression(ConvertExpression(evaluationContext, expression), EvaluateOptions.OverflowProtection) { CustomConversionTable = _conversionTable };
		// The type builder returns the generated state type and, through stateCreator, the
		// delegate that builds a state instance from a context.
		var stateType = _typeBuilder.GenerateType(evaluationContext, _functions, _convertersCollection, ConversionMethodName, out var stateCreator);
		var compiler = CreateGenericCompiler(stateType, targetType);
		if (!compiler.TryCompileExpression(stateCreator, ncalcExpression, out compiledExpression))
			throw new InvalidOperationException("Cannot compile expression");
		
		_compiledExpressionsCache.AddCompiledExpression(expression, dependentTypes, compiledExpression);
		return compiledExpression;
	}

	private static IExpressionCompiler CreateGenericCompiler(Type stateType, Type targetType)
	{
		// The compiler's generic arguments are known only at run time, so the type is closed by
		// reflection and cast to the non-generic interface.
		var compiler = Activator.CreateInstance(typeof(ExpressionCompiler<,>).MakeGenericType(stateType, targetType)) as IExpressionCompiler;
		Guard.ThrowIf.Variable.IsNull(compiler);
		return compiler;
	}

	private string ConvertExpression(ExpressionEvaluationContext evaluationContext, string expression)
	{
		// Placeholder {i} is replaced with the property name for index i. With names p0 and p1,
		// "{0} + \"a\"" becomes "p0 + 'a'", because double quotes are switched to NCalc's
		// single-quoted strings.
		var parameterCount = evaluationContext.ParameterValues.Count;
		var parameterNames = new object[parameterCount];
		for (var counter = 0; counter < parameterCount; counter++)
			parameterNames[counter] = _propertyNameProvider.GetPropertyName(counter);

		return string.Format(expression, parameterNames).Replace('"', '\'');
	}

	private const string ConversionMethodName = "__Convert__";

	private readonly ValueTypeConvertersCollection _convertersCollection;
	private readonly CustomConversionTableWithFixedMethodName _conversionTable;
	private readonly ConstantList<ICustomFunction> _functions;
	private readonly IConcurrentTypeBuilder _typeBuilder;
	private readonly IConcurrentCompiledExpressionsCache _compiledExpressionsCache;
	private readonly IConcurrentPropertyNameProvider _propertyNameProvider;
}
