/*
 * Wraps another IConcurrentFamiliesForMatchingProvider and forwards both Provide overloads to it
 * unchanged. Before each call it writes a debug entry with the formatted arguments, and after it a
 * debug entry with the result and the elapsed milliseconds. An exception from the wrapped provider
 * is logged as a warning and rethrown, so callers see the same outcome as without the wrapper. The
 * wrapped provider and the logger are fixed at construction and shared by both overloads.
 */
#pragma warning disable CA1822 // Mark members as static
using Galmeria.Core.Container;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Utils;

/// <summary>
/// Протоколирует вызовы <see cref="IConcurrentFamiliesForMatchingProvider"/>.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentFamiliesForMatchingProvider : IConcurrentFamiliesForMatchingProvider
{
    /// <summary>
    /// Decorated provider that receives every call. Results and exceptions come only from it.
    /// </summary>
    private readonly IConcurrentFamiliesForMatchingProvider __item0;
    private readonly ILogger _logger;
    
    /// <summary>
    /// Both arguments pass the null guard before any field is assigned, so a failed guard leaves no
    /// half-built wrapper.
    /// </summary>
    internal CallLoggerForConcurrentFamiliesForMatchingProvider(IConcurrentFamiliesForMatchingProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    
    public IEnumerable<FamilyFacadeId> Provide(IReadOnlyProduct product)
    {
        // Both overloads log under this same name, so only the argument text in the entry shows
        // which overload ran.
        const string __method = "Galmeria.ModelsRepository.Utils.ConcurrentFamiliesForMatchingProvider.Provide";
        var __arguments = new System.Text.StringBuilder();
        // The argument is rendered through string interpolation, which calls its ToString. A null
        // product appears as empty text after the equals sign.
        __arguments.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
        _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Provide(product);
            __stopwatch.Stop();
            // Timing stops when Provide returns. If the wrapped provider returns a lazily
            // evaluated sequence, the time covers only creating it, not enumerating it.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
            // A bare throw rethrows the original exception with its stack trace intact, after the
            // warning has been written.
            throw;
        }
    }

    public IEnumerable<FamilyFacadeId> Provide(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance)
    {
        const string __method = "Galmeria.ModelsRepository.Utils.ConcurrentFamiliesForMatchingProvider.Provide";
        var __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
        __arguments.Append($"Galmeria.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
        _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Provide(readAccess, productInstance);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
            throw;
        }
    }
}
