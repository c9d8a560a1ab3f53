/*
 * A filter condition made of a TypedObject reference value and a ComparisonOperator, handled as a
 * value object. Two conditions are equal when both the reference value and the operator match. The
 * hash is computed once at construction from the same pair.
 */
using Galmeria.CommonValueObjects;

namespace Galmeria.ModelsRepository.DataProvider;

public sealed class DwgViewTemplatePropertyFilterCondition : IFilterExpressionCondition, IEquatable<IFilterExpressionCondition>
{
    private readonly int _hashCode;

    public DwgViewTemplatePropertyFilterCondition(TypedObject referenceValue, ComparisonOperator @operator)
    {
        Guard.ThrowIf.Argument.IsNull(referenceValue, nameof(referenceValue));

        ReferenceValue = referenceValue;
        Operator       = @operator;

        // Both inputs are get-only, so the hash can be cached here and GetHashCode just returns
        // it.
        _hashCode = ComputeHashCode(ReferenceValue, Operator);
    }

    public TypedObject ReferenceValue { get; }
    public ComparisonOperator Operator { get; }

    public bool Equals(IFilterExpressionCondition? obj)
    {
        // Only the same concrete type can be equal; any other IFilterExpressionCondition
        // implementation gives false.
        if (obj is not DwgViewTemplatePropertyFilterCondition condition)
            return false;

        if (ReferenceEquals(this, condition))
            return true;

        return ReferenceValue.Equals(condition.ReferenceValue)
            && Operator == condition.Operator;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
            return true;

        return obj is DwgViewTemplatePropertyFilterCondition condition
            && Equals(condition);
    }

    public override int GetHashCode()
    {
        return _hashCode;
    }

    private static int ComputeHashCode(TypedObject referenceValue, ComparisonOperator comparisonOperator)
    {
        return HashCode.Combine(referenceValue, (int)comparisonOperator);
    }
}
