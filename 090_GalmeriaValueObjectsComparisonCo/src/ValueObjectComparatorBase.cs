/*
 * Turns an operator and two untyped operands into a boolean: IsConditionTrue rejects null
 * operands, returns false for operators the subclass does not list, casts both to T and dispatches
 * to one of five overridable hooks. Each hook throws NotSupportedException unless overridden, so a
 * subclass must override every hook its SupportedOperators can reach. Negated operators reuse the
 * positive hook, and the four ordering operators read only the sign of CompareTo.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;

namespace Galmeria.ValueObjectsComparison.Comparators;

internal abstract class ValueObjectComparatorBase<T> : IValueObjectComparator
{
    public Type SupportedType => typeof(T);

    public abstract ConstantList<ComparisonOperator> SupportedOperators { get; }

    public bool IsConditionTrue(ComparisonOperator comparisonOperator, object leftOperand, object rightOperand)
    {
        ThrowIf.Argument.IsNull(rightOperand);
        ThrowIf.Argument.IsNull(leftOperand);

        var supportedOperators = SupportedOperators;

        // An unsupported operator is a false condition, not an error, and it is checked before the
        // cast, so a mismatched operand type goes unnoticed for it.
        if(!supportedOperators.Contains(comparisonOperator))
        {
            return false;
        }

        var left = (T)leftOperand;
        var right = (T)rightOperand;

        // NotSpecified sets no condition and is true for any operands. Ordering example: CompareTo
        // returning 0 makes GreaterOrEqual and LessOrEqual true and Greater and Less false.
        return comparisonOperator switch
        {
            ComparisonOperator.NotSpecified => true,
            ComparisonOperator.Equal => EqualsTo(left, right),
            ComparisonOperator.NotEqual => !EqualsTo(left, right),
            ComparisonOperator.Greater => CompareTo(left, right) > 0,
            ComparisonOperator.Less => CompareTo(left, right) < 0,
            ComparisonOperator.GreaterOrEqual => CompareTo(left, right) >= 0,
            ComparisonOperator.LessOrEqual => CompareTo(left, right) <= 0,
            ComparisonOperator.Contains => Contains(left, right),
            ComparisonOperator.NotContains => !Contains(left, right),
            ComparisonOperator.StartsWith => StartsWith(left, right),
            ComparisonOperator.DoesNotStartWith => !StartsWith(left, right),
            ComparisonOperator.EndsWith => EndsWith(left, right),
            ComparisonOperator.DoesNotEndWith => !EndsWith(left, right),
            _ => throw new ArgumentOutOfRangeException(nameof(comparisonOperator), comparisonOperator, null)
        };
    }

    protected virtual bool EqualsTo(T left, T right)
    {
        throw new NotSupportedException();
    }

    protected virtual bool Contains(T left, T right)
    {
        throw new NotSupportedException();
    }

    protected virtual int CompareTo(T left, T right)
    {
        throw new NotSupportedException();
    }

    protected virtual bool StartsWith(T left, T right)
    {
        throw new NotSupportedException();
    }

    protected virtual bool EndsWith(T left, T right)
    {
        throw new NotSupportedException();
    }
}
