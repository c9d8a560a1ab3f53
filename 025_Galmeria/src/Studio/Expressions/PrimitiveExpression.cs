/*
 * Holds a literal as it was written and converts it on each Execute, based on the type given to
 * the constructor. The stored object is turned into text and parsed again every time.
 */
using System;
using Galmeria.Extensions;

namespace Galmeria.Studio.Expressions
{

    class PrimitiveExpression : Expression
    {
        private readonly object _value;

        public PrimitiveExpression(object value, ExpressionReturnValueType returnValueType )
        {
            _value = value;
            ReturnValueType = returnValueType;
        }

        public override object Execute()
        {
            switch (ReturnValueType)
            {
                case ExpressionReturnValueType.@int:
                    return int.Parse(_value.ToString());
                case ExpressionReturnValueType.@bool:
                    return bool.Parse(_value.ToString());
                case ExpressionReturnValueType.@string:
                    // Strips the first and last characters, so a stored "hi" with its quotes
                    // yields hi. The text needs at least two characters.
                    return _value.ToString().Remove(_value.ToString().Length - 1, 1).Remove(0, 1);
                case ExpressionReturnValueType.@double:
                    return DoubleParser.Parse(_value.ToString());
                default:
                    // Types with no case here throw.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
