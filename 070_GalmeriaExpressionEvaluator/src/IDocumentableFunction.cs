/*
 * Describes a function by name, description, parameter types and return type; generic function
 * interfaces supply the types.
 */
using System.ComponentModel;

namespace Galmeria.ExpressionEvaluator;

public interface IDocumentableFunction
{
    [Localizable(false)]
    string Name { get; }
    string Description { get; }
    Type[] ParameterTypes { get; }
    Type ReturnType { get; }
}
