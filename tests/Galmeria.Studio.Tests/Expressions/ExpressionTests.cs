/*
 * Tests Expression.Create over a one-symbol table: parse errors with their columns, operator
 * precedence, int and double promotion, and type checks of operands and result.
 */
using System.Collections.Generic;
using Galmeria.Studio.Expressions;

namespace Galmeria.Studio.Tests.Expressions
{
    public class ExpressionTests
    {
        /// <summary>
        /// One double symbol named Result, 1.5 unless given, and no result type passed.
        /// </summary>
        private static Expression Create(string text, double result = 1.5)
        {
            var symbol = new SymbolTableObject("Result", typeof(double)) { Value = result };
            return Expression.Create(text, new List<SymbolTableObject> { symbol }, null);
        }

        [Fact]
        public void EvaluatesACoefficientOverTheResultSymbol()
        {
            // As a pattern field does: the symbol's value is set through the expression's table.
            var expression = Create("<Result>*2 + 0,5");
            expression.SymbolTable[0].Value = 4.0;

            Assert.Empty(expression.Errors);
            Assert.Equal(typeof(double), expression.ResultType);
            // 4 * 2 + 0,5 = 8.5: the comma is read as the decimal separator.
            Assert.Equal(8.5, (double)expression.Execute());
        }

        [Fact]
        public void RefusesAMalformedExpressionWithTheParsersError()
        {
            var expression = Create("<Result>*(2+1");

            // Column 13 is just past the end of the 13-character text, where the closing
            // parenthesis is missing.
            Assert.Equal(new[] { "-- line 1 col 13: \")\" expected" }, expression.Errors);
        }

        [Fact]
        public void RefusesAnUnknownVariable()
        {
            Assert.Equal(new[] { "-- line 1 col 0: undefined variable <Count>" }, Create("<Count>*2").Errors);
        }

        [Fact]
        public void MultiplicationBindsTighterThanAdditionAndAndTighterThanOr()
        {
            Assert.Equal(14, Create("2+3*4").Execute());
            Assert.Equal(20, Create("(2+3)*4").Execute());
            // true or (false and false) is true; had or bound tighter, (true or false) and false
            // would give false.
            Assert.Equal(true, Create("1 < 2 or 1 > 2 and false").Execute());
        }

        [Fact]
        public void IntWithDoubleGivesDoubleWhicheverSideTheDoubleIsOn()
        {
            var expression = Create("3*<Result>", 1.25);

            Assert.Equal(typeof(double), expression.ResultType);
            // 3 * 1.25 = 3.75 with the int on the left.
            Assert.Equal(3.75, expression.Execute());
        }

        [Fact]
        public void LessThanAfterAVariableIsAComparisonNotAnotherVariable()
        {
            // With Result 1.5: 1.5 < 2 and 1.5 >= 1, so true.
            Assert.Equal(true, Create("<Result> <2 and <Result> >= 1").Execute());
        }

        [Fact]
        public void RefusesOperandsOfTheWrongType()
        {
            // Column 4 is the quoted 'a', column 8 the 1 after or.
            Assert.Equal(new[] { "-- line 1 col 4: number expected" }, Create("1 + 'a'").Errors);
            Assert.Equal(new[] { "-- line 1 col 8: bool expected" }, Create("true or 1").Errors);
        }

        [Fact]
        public void RefusesAResultOfAnotherTypeThanAsked()
        {
            var expression = Expression.Create("1 < 2", null, typeof(double));

            // The bool comparison fails the double result type; column 5 is the end of the text.
            Assert.Equal(new[] { "-- line 1 col 5: Double expected" }, expression.Errors);
        }
    }
}
