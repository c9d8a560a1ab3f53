/*
 * Exposes the registered value type converters as one read-only list.
 */
using System.Collections.Generic;

namespace Galmeria.ExpressionEvaluator;

public interface IValueTypeConvertersSchema
{
    IReadOnlyList<IValueTypeConverter> Converters { get; }
}
