/*
 * Exposes the available custom functions as one read-only constant list.
 */
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ExpressionEvaluator;

public interface IConcurrentCustomFunctionsSchema
{
    ConstantList<ICustomFunction> CustomFunctions { get; }
}
