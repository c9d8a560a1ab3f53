namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Asks for an EnumerableToStringFunctionFor{type} beside the marked class: the collection form of the
/// ToStringFunctionFor{type} that joins the items' texts with a separator.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class GenerateImplementationAttribute : Attribute
{
    public GenerateImplementationAttribute(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type);

        Type = type;
    }

    public Type Type { get; }
}
