/*
 * Runs a delegate under read access and returns its result, or under write access.
 */
namespace Galmeria.GraphicSymbol;

public interface IConcurrentAccessor
{
    T PerformWithReadAccess<T>(global::System.Func<T> func);
    void PerformWithWriteAccess(global::System.Action action);
}
