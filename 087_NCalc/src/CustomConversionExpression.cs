using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using NCalc.Domain;

namespace NCalc;

/// <summary>
/// NCalc expression that applies an <see cref="ICustomConversionTable"/> when it is turned into a
/// lambda. The served CoreCLR-NCalc has no conversion hook in its lambda compiler, so a formula
/// that compiles without conversions is compiled as usual; one that does not (an argument or the
/// result of another type than NCalc expects) runs through NCalc's evaluator, whose parameter and
/// function callbacks pass every value through the table before it is used.
/// </summary>
public class CustomConversionExpression : Expression
{
    public CustomConversionExpression(string expression, EvaluateOptions options)
        : base(expression, options)
    {
    }

    public ICustomConversionTable? CustomConversionTable { get; set; }

    public new Func<TContext, TResult> ToLambda<TContext, TResult>()
    {
        try
        {
            return base.ToLambda<TContext, TResult>();
        }
        // Only a well-formed formula whose names all exist on the context can be helped by the table.
        catch (Exception) when (CustomConversionTable is not null && !HasErrors() && NameCheck.AllKnown(ParsedExpression, typeof(TContext)))
        {
            var table = CustomConversionTable;
            var parsedExpression = ParsedExpression;
            var options = Options;
            return context => (TResult)ConvertValue(Evaluate(parsedExpression, options, context!, table), typeof(TResult), context!, table)!;
        }
    }

    private static object? Evaluate(LogicalExpression parsedExpression, EvaluateOptions options, object context, ICustomConversionTable table)
    {
        var contextType = context.GetType();
        var expression = new Expression(parsedExpression, options);
        expression.EvaluateParameter += (name, args) => args.Result = FindProperty(contextType, name)!.GetValue(context);
        expression.EvaluateFunction += (name, args) =>
        {
            // No method of that name on the context: NCalc's own function.
            var method = FindMethod(contextType, name, args.Parameters.Length);
            if (method is null)
                return;

            var parameters = method.GetParameters();
            var values = args.EvaluateParameters();
            for (var i = 0; i < values.Length; i++)
                values[i] = ConvertValue(values[i], parameters[i].ParameterType, context, table);
            args.Result = method.Invoke(context, values);
        };
        return expression.Evaluate();
    }

    private static object? ConvertValue(object? value, Type toType, object context, ICustomConversionTable table)
    {
        if (value is null || toType.IsInstanceOfType(value))
            return value;
        if (table.TryGetConversionMethod(value.GetType(), toType, context.GetType(), out var methodInfo))
            return methodInfo.Invoke(context, [value]);
        return System.Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
    }

    private static PropertyInfo? FindProperty(Type contextType, string name) =>
        contextType.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

    private static MethodInfo? FindMethod(Type contextType, string name, int parameterCount) =>
        contextType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => !m.IsGenericMethodDefinition && string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == parameterCount);

    /// <summary>
    /// Tells whether every parameter is a property and every function a method of the context or
    /// one of NCalc's own functions.
    /// </summary>
    private sealed class NameCheck : LogicalExpressionVisitor
    {
        private static readonly HashSet<string> NCalcFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "Abs", "Acos", "Asin", "Atan", "Ceiling", "Cos", "Exp", "Floor", "IEEERemainder", "Log", "Log10",
            "Max", "Min", "Pow", "Round", "Sign", "Sin", "Sqrt", "Tan", "Truncate", "in", "if"
        };

        private readonly Type _contextType;
        private bool _allKnown = true;

        private NameCheck(Type contextType) => _contextType = contextType;

        public static bool AllKnown(LogicalExpression expression, Type contextType)
        {
            var check = new NameCheck(contextType);
            expression.Accept(check);
            return check._allKnown;
        }

        public override void Visit(LogicalExpression expression)
        {
        }

        public override void Visit(TernaryExpression expression)
        {
            expression.LeftExpression.Accept(this);
            expression.MiddleExpression.Accept(this);
            expression.RightExpression.Accept(this);
        }

        public override void Visit(BinaryExpression expression)
        {
            expression.LeftExpression.Accept(this);
            expression.RightExpression.Accept(this);
        }

        public override void Visit(UnaryExpression expression) => expression.Expression.Accept(this);

        public override void Visit(ValueExpression expression)
        {
        }

        public override void Visit(Function function)
        {
            _allKnown &= NCalcFunctions.Contains(function.Identifier.Name)
                || FindMethod(_contextType, function.Identifier.Name, function.Expressions.Length) is not null;
            foreach (var argument in function.Expressions)
                argument.Accept(this);
        }

        public override void Visit(Identifier function) => _allKnown &= FindProperty(_contextType, function.Name) is not null;
    }
}
