using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Galmeria.Studio.Expressions
{
    /// <summary>
    /// A node of a parsed expression; <see cref="Create"/> parses a text and returns its root.
    /// </summary>
    public abstract class Expression
    {
        public ExpressionReturnValueType ReturnValueType { get; internal set; }

        /// <summary>
        /// The CLR type of <see cref="ReturnValueType"/>; null when the type is undef.
        /// </summary>
        public Type ResultType
        {
            get
            {
                switch (ReturnValueType)
                {
                    case ExpressionReturnValueType.@int:
                        return typeof(int);
                    case ExpressionReturnValueType.@bool:
                        return typeof(bool);
                    case ExpressionReturnValueType.@string:
                        return typeof(string);
                    case ExpressionReturnValueType.@double:
                        return typeof(double);
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Syntax and type errors of the text, set on the root by <see cref="Create"/>; empty when the
        /// expression may be executed.
        /// </summary>
        public List<string> Errors { get; private set; }

        /// <summary>
        /// The symbols the expression reads (set on the root); set their Value before Execute.
        /// </summary>
        public List<SymbolTableObject> SymbolTable { get; private set; }

        public abstract object Execute();

        /// <summary>
        /// Parses <paramref name="text"/> over <paramref name="symbols"/>. A text that does not parse,
        /// or whose type is not <paramref name="resultType"/> (when given), has Errors.
        /// </summary>
        public static Expression Create(string text, List<SymbolTableObject> symbols, Type resultType)
        {
            var parser = new Parser(new Scanner(new MemoryStream(Encoding.UTF8.GetBytes(text))));
            if (symbols != null)
            {
                parser.Tab.AddRange(symbols);
            }
            Expression expression = parser.Parse();
            if (resultType != null && parser.Errors.Count == 0 && expression.ResultType != resultType)
            {
                parser.SemErr(resultType.Name + " expected");
            }
            expression.Errors = parser.Errors;
            expression.SymbolTable = parser.Tab.SymbolTableObjects;
            return expression;
        }
    }
}
