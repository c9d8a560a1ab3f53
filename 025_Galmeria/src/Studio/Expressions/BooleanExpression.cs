/*
 * Evaluates a comparison or logical node whose type is always bool, which is set at construction.
 * Both operands are executed before the operation is checked, so and/or still evaluate the right
 * side. eq and neq use object Equals, and the ordering operators compare after converting both
 * sides to double. not and undef match no branch and end in the final throw.
 */
using System;
using Guard;

namespace Galmeria.Studio.Expressions
{

    sealed class BooleanExpression : Expression
    {
        public enum Operations { eq, not, undef, lt, gt, lte, gte, neq, and, or }

        public Operations Operation { get; set; }
        public Expression LeftOperand { get; set; }
        public Expression RightOperand { get; set; }

        public BooleanExpression()
        {
            ReturnValueType = ExpressionReturnValueType.@bool;
        }

        public override object Execute()
        {
            object leftValue = LeftOperand.Execute();
            object rightValue = RightOperand.Execute();

            if (Operation == Operations.eq)
            {
                // Equals on boxed values also compares runtime types, so int 2 and double 2.0 are
                // not equal.
                return leftValue.Equals(rightValue);
            }
            if (Operation == Operations.neq)
            {
                return !leftValue.Equals(rightValue);
            }
            if (Operation == Operations.and)
            {
                // Both values must be boxed booleans, because any other type makes the cast throw
                // InvalidCastException.
                return (bool)leftValue && (bool)rightValue;
            }
            if (Operation == Operations.or)
            {
                return (bool)leftValue || (bool)rightValue;
            }
            if (Operation == Operations.lt || Operation == Operations.gt || Operation == Operations.lte || Operation == Operations.gte)
            {
                // Numeric values and numeric strings convert here, for example "3" becomes 3.0 and
                // true becomes 1.0.
                object leftChanged = Convert.ChangeType(leftValue, typeof(double));
                object rightChanged = Convert.ChangeType(rightValue, typeof(double));

                Guard.ThrowIf.Variable.IsNull(leftChanged, nameof(leftChanged));
                Guard.ThrowIf.Variable.IsNull(rightChanged, nameof(rightChanged));

                double left = (double)leftChanged;
                double right = (double)rightChanged;

                if (Operation == Operations.lt)
                {
                    return left < right;
                }
                if (Operation == Operations.gt)
                {
                    return left > right;
                }
                if (Operation == Operations.lte)
                {
                    return left <= right;
                }
                if (Operation == Operations.gte)
                {
                    return left >= right;
                }

            }
            // Reached for not, undef and any operation not handled above.
            throw new ArgumentOutOfRangeException();
        }
    }
}
