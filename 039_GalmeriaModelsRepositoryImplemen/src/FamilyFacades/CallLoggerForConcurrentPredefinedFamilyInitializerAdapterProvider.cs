/*
 * Forwards TryProvide to a wrapped IConcurrentPredefinedFamilyInitializerAdapterProvider. It logs
 * the family type, then the bool result with elapsed milliseconds, or a warning with any exception
 * before rethrowing it.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

#pragma warning disable SA1600

[Galmeria.Interceptors.InterceptorProxyClassAttribute]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentPredefinedFamilyInitializerAdapterProvider :
    IConcurrentPredefinedFamilyInitializerAdapterProvider
{
    internal CallLoggerForConcurrentPredefinedFamilyInitializerAdapterProvider(
        IConcurrentPredefinedFamilyInitializerAdapterProvider
        __value,
        Galmeria.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// Follows the Try pattern. MaybeNullWhen(false) tells nullable analysis that
    /// initializerAdapter may be null whenever false is returned, so callers must check the result
    /// before using it.
    /// </summary>
    public bool TryProvide
    (
        System.Type
        family, 
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]
        out IPredefinedFamilyInitializerAdapter
        initializerAdapter
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentPredefinedFamilyInitializerAdapterProvider"
+ ".TryProvide";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"System.Type family = {family} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The inner call assigns initializerAdapter, and it reaches the caller as is. The log
            // records only whether an adapter was provided, not the adapter.
            var __result = __item0.TryProvide(family, out initializerAdapter)
;
            __stopwatch.Stop();
            _logger.Debug(
"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,
__result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch(System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, 
__exception);
            throw;
        }
    }
    private readonly Galmeria.Common.Logging.ILogger _logger;
    private readonly IConcurrentPredefinedFamilyInitializerAdapterProvider
        __item0;
}
