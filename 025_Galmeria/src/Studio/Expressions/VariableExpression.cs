/*
 * Evaluates a variable by asking its symbol-table entry on each Execute, so it sees the current
 * value.
 */
using System;

namespace Galmeria.Studio.Expressions
{

    class VariableExpression : Expression
    {
        private readonly SymbolTableObject _symbolTableObject;

        public VariableExpression(SymbolTableObject symbolTableObject)
        {
            _symbolTableObject = symbolTableObject;
            // The cast assumes both enums share numeric values.
            ReturnValueType = (ExpressionReturnValueType) _symbolTableObject.Type;
        }
        public override object Execute()
        {
            return _symbolTableObject.GetValue();
        }
    }
}
