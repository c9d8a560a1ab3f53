/*
 * Declares a generic cleanup that returns a string and hands back a cleaned dependency list
 * through an out parameter.
 */
using Galmeria.Interceptors;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ExpressionEvaluator.Implementation;

[ConcurrentInterceptor]
internal interface IConcurrentDependencyRemover
{
    string CleanupDependencies<TItem>(string expression, ConstantList<TItem> dependencies, out ConstantList<TItem> cleanedDependencies)
        where TItem : IEquatable<TItem>;
}
