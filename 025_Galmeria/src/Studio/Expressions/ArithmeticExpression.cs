/*
 * Evaluates a binary arithmetic node. Both operands are executed, left then right, and the two
 * values are either joined as strings or parsed to doubles and combined. Setting LeftOperand
 * copies its ReturnValueType onto this node, so the left side decides the node's type. ResultType
 * picks the type that the double result is converted to, and when it is null the numeric path
 * returns null.
 */
using System;
using Galmeria.Extensions;

namespace Galmeria.Studio.Expressions
{

    class ArithmeticExpression : Expression
    {
        public enum Operations { plus, minus, undef, times, div, mod }

        public Operations Operation { get; set; }

        private Expression _leftOperand;

        public Expression LeftOperand
        {
            get { return _leftOperand; }
            set
            {
                _leftOperand = value;
                // Assigning LeftOperand overwrites any ReturnValueType set earlier on this node.
                ReturnValueType = value.ReturnValueType;
            }
        }
        public Expression RightOperand { get; set; }

        public override object Execute()
        {
            object leftValue = LeftOperand.Execute();
            object rightValue = RightOperand.Execute();

            // Concatenation happens only for plus when both this node and its left operand are
            // string typed, for example "ab" + 3 gives "ab3". Other operations on strings fall
            // through to numeric parsing.
            if (Operation == Operations.plus && ReturnValueType == ExpressionReturnValueType.@string && LeftOperand.ReturnValueType == ExpressionReturnValueType.@string)
            {
                return leftValue?.ToString() + rightValue.ToString();
            }

            // Every value goes through its text form, so ints, doubles and numeric strings all
            // become doubles here.
            double leftValueT = DoubleParser.Parse(leftValue.ToString());
            double rightValueT = DoubleParser.Parse(rightValue.ToString());

            if (ResultType != null)
                switch (Operation)
                {
                    case Operations.plus:
                        return Convert.ChangeType((leftValueT + rightValueT), ResultType);
                    case Operations.minus:
                        return Convert.ChangeType((leftValueT - rightValueT), ResultType);
                    case Operations.times:
                        return Convert.ChangeType((leftValueT * rightValueT), ResultType);
                    case Operations.div:
                        // With an int ResultType, 7 / 2 = 3.5 is converted by Convert's rounding
                        // to even, giving 4 rather than 3.
                        return Convert.ChangeType((leftValueT / rightValueT), ResultType);
                    case Operations.mod:
                        // Double remainder keeps the sign of the left value: -7 % 3 gives -1.
                        return Convert.ChangeType((leftValueT % rightValueT), ResultType);
                    default:
                        // The undef value lands here.
                        throw new ArgumentOutOfRangeException();
                }
            return null;
        }
    }
}
