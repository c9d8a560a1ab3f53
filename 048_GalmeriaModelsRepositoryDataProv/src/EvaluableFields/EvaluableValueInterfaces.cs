/*
 * Interfaces for evaluable field values, each reporting its ValueType. Constants expose a Value.
 * Formula and delegate values expose an Expression plus Dependencies as InstanceFieldIds, and a
 * delegate value also names its single source field.
 */
using System;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider.EvaluableFields
{
	public interface IEvaluableValue
	{
		Type ValueType { get; }
	}

	public interface IEvaluableValue<T> : IEvaluableValue
	{
	}

	public interface IFormulaValue : IEvaluableValueWithExpression
	{
	}

	public interface IValueWithDependencies
	{
		ConstantList<InstanceFieldId> Dependencies { get; }
	}

	public interface IEvaluableValueWithExpression : IValueWithDependencies, IEvaluableValue
	{
		string Expression { get; }
	}

	public interface IConstantValue : IEvaluableValue
	{
		object Value { get; }
	}

	public interface IDelegateValue : IEvaluableValueWithExpression
	{
		InstanceFieldId ValueSource { get; }
	}

	/// <summary>
	/// This is not an IValueWithDependencies: its inputs are IndirectInstanceFieldIds, so it
	/// declares its own Expression.
	/// </summary>
	public interface IIndirectFormulaValue : IEvaluableValue
	{
		ConstantList<IndirectInstanceFieldId> Parameters { get; }

		string Expression { get; }
	}
}
