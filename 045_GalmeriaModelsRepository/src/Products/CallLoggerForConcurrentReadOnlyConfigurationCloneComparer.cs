/*
 * A logging proxy that implements IConcurrentObjectCloneComparer by wrapping another comparer and
 * a logger. Each member logs a debug entry with its arguments and times the call to the wrapped
 * comparer with a stopwatch. It then logs the result and the elapsed milliseconds and returns the
 * same result. An exception is logged as a warning and rethrown unchanged, so callers see the same
 * outcome as calling the wrapped comparer directly.
 */
using Galmeria.Interceptors;
using System.Text;
using Galmeria.ModelsRepository.CloneComparer;

#nullable enable
namespace Galmeria.ModelsRepository.Products;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these members. The second attribute names
/// ConcurrentReadOnlyConfigurationCloneComparer as the type this proxy is tied to.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass(typeof(ConcurrentReadOnlyConfigurationCloneComparer))]
public sealed class CallLoggerForConcurrentReadOnlyConfigurationCloneComparer : IConcurrentObjectCloneComparer
{
    public bool CompareObjects(
        Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject,
        Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject destinationObject)
    {
        // The logged name is that of the wrapped comparer class, not of this proxy, so log entries
        // read as calls to that class.
        const string methodName = "Galmeria.ModelsRepository.Products.ConcurrentReadOnlyConfigurationCloneComparer.CompareObjects";

        // Each argument is formatted through string interpolation into one string, which is passed
        // to the logger as a single Arguments value.
        var __builder__ = new StringBuilder();
        __builder__.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
        __builder__.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject destinationObject = {destinationObject} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, __builder__.ToString());

        // The stopwatch starts after the call entry is written, so the measured time covers the
        // wrapped call and not the argument formatting.
        var __stopWatch__ = System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var __result__ = __item0.CompareObjects(sourceObject, destinationObject);

            __stopWatch__.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, __stopWatch__.ElapsedMilliseconds);
            return __result__;
        }
        catch (System.Exception __exception__)
        {
            // No elapsed time is logged on failure. The bare throw rethrows the original exception
            // with its stack trace intact.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception__);
            throw;
        }
    }

    public System.Type ObjectType
    {
        get
        {
            const string methodName = "Galmeria.ModelsRepository.Products.ConcurrentReadOnlyConfigurationCloneComparer.get_ObjectType";

            var __builder__ = new StringBuilder();
            // The getter takes no arguments, so the builder stays empty and an empty string is
            // logged as the argument list.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __builder__.ToString());

            var __stopWatch__ = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var __result__ = __item0.ObjectType;

                __stopWatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, __stopWatch__.ElapsedMilliseconds);
                return __result__;
            }
            catch (System.Exception __exception__)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception__);
                throw;
            }
        }
    }

    /// <summary>
    /// The wrapped comparer that does the real work; every member of the proxy forwards to it.
    /// </summary>
    private readonly Galmeria.ModelsRepository.CloneComparer.IConcurrentObjectCloneComparer __item0;

    private readonly global::Galmeria.Common.Logging.ILogger _logger;

    /// <summary>
    /// The constructor is internal, so only code in this assembly can create the proxy. Both the
    /// wrapped comparer and the logger are required, and a null for either throws an argument
    /// error.
    /// </summary>
    internal CallLoggerForConcurrentReadOnlyConfigurationCloneComparer(
        Galmeria.ModelsRepository.CloneComparer.IConcurrentObjectCloneComparer __value,
        global::Galmeria.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }
}
