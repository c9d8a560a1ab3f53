/*
 * Takes an expression and its dependencies, returns a string, and gives back equatable items as
 * cleanedDependencies.
 */
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ExpressionEvaluator;

public interface IConcurrentDependencyRemover
{
    string CleanupDependencies<TItem>(string expression, ConstantList<TItem> dependencies, out ConstantList<TItem> cleanedDependencies)
            where TItem : IEquatable<TItem>;
}
