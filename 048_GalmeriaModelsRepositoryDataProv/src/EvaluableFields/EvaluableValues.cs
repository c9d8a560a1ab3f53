using System;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider.EvaluableFields
{
	/// <summary>
	/// Свойство, значение которого вычисляется с помощью константного выражения
	/// </summary>
	/// <typeparam name="T">Тип значения свойства</typeparam>
	public sealed class ConstantValue<T> : IConstantValue, IEvaluableValue<T>
	{
		/// <summary>
		/// Null is rejected, so Value and TypedValue never return null.
		/// </summary>
		public ConstantValue(T value)
		{
			Guard.ThrowIf.Argument.IsNull(value);
			TypedValue = value;
		}

		/// <summary>
		/// When T is a value type, each read of Value returns a new boxed copy of TypedValue.
		/// </summary>
		public object Value => TypedValue;

		public T TypedValue { get; }

		public Type ValueType => typeof(T);
	}

	/// <summary>
	/// Вычисляемое свойство, значение которого вычисляется с помощью формулы
	/// </summary>
	/// <typeparam name="T">Тип значения свойства</typeparam>
	public sealed class FormulaValue<T> : IFormulaValue, IEvaluableValueWithExpression, IEvaluableValue<T>
	{
		public FormulaValue(ConstantList<InstanceFieldId> parameters, string expression)
		{
			// A default, uninitialized ConstantList is rejected here; only its IsValid flag is
			// checked.
			Guard.ThrowIf.Argument.IsStructNotInitialized(parameters.IsValid);
			Guard.ThrowIf.Argument.IsNull(expression);
			Dependencies = parameters;
			// Interning makes formulas with equal text share one string instance, which saves
			// memory when many properties hold the same expression.
			Expression = string.Intern(expression);
		}

		public Type ValueType => typeof(T);

		public string Expression { get; }

		public ConstantList<InstanceFieldId> Dependencies { get; }
	}

	/// <summary>
	/// Вычисляемое свойство, значение которого вычисляется с помощью формулы
	/// </summary>
	/// <typeparam name="T">Тип значения свойства</typeparam>
	public sealed class IndirectFormulaValue<T> : IIndirectFormulaValue, IEvaluableValue<T>
	{
		public IndirectFormulaValue(ConstantList<IndirectInstanceFieldId> parameters, string expression)
		{
			// The same checks as FormulaValue, but over indirect field ids, so this type exposes
			// Parameters instead of Dependencies.
			Guard.ThrowIf.Argument.IsStructNotInitialized(parameters.IsValid);
			Guard.ThrowIf.Argument.IsNull(expression);
			Parameters = parameters;
			Expression = string.Intern(expression);
		}

		public ConstantList<IndirectInstanceFieldId> Parameters { get; }

		public string Expression { get; }

		public Type ValueType => typeof(T);
	}

	/// <summary>
	/// Свойство, имеющее зависимость от значения другого свойства
	/// </summary>
	/// <typeparam name="T">Тип значения свойства</typeparam>
	public sealed class DelegateValue<T> : IDelegateValue, IEvaluableValue<T>
	{
		public DelegateValue(InstanceFieldId valueSource)
		{
			ValueSource = valueSource;
			// The only dependency is the source field itself, so dependency tracking sees this
			// value as a one-parameter formula.
			Dependencies = ConstantList.Create(valueSource);
		}

		public InstanceFieldId ValueSource { get; }

		public Type ValueType => typeof(T);

		public ConstantList<InstanceFieldId> Dependencies { get; }

		public string Expression => DelegateValueConstants.DependentValueExpression;
	}

	public static class DelegateValueConstants
	{
		/// <summary>
		/// A placeholder for the first parameter: the result is the source field's value unchanged,
		/// written as a format-style expression.
		/// </summary>
		public const string DependentValueExpression = "{0}";
	}
}
