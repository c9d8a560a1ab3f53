/*
 * Exposes the available built-in functions as one read-only constant list.
 */
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ExpressionEvaluator;

public interface IConcurrentBuiltInFunctionsSchema
{
    ConstantList<IBuiltInFunction> BuiltInFunctions { get; }
}
