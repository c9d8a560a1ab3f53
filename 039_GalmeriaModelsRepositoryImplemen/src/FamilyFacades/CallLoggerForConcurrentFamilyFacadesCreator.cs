/*
 * Forwards the generic TryCreateFamilyFacade call to a wrapped IConcurrentFamilyFacadesCreator. It
 * logs the family argument, then the bool result with elapsed milliseconds, or a warning with any
 * exception before rethrowing it.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

using Galmeria.ModelsRepository.Families;

#pragma warning disable SA1600

[Galmeria.Interceptors.InterceptorProxyClassAttribute]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentFamilyFacadesCreator :
    IConcurrentFamilyFacadesCreator
{
    internal CallLoggerForConcurrentFamilyFacadesCreator(
        IConcurrentFamilyFacadesCreator __value,
        Galmeria.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// The type argument T is passed through to the inner creator unchanged, but it is not part of
    /// the logged argument text.
    /// </summary>
    public bool TryCreateFamilyFacade<T>
    (
        IReadOnlyFamily
        family, 
        [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]
        out T
        facade
    )
        where T: class
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadesCreator"
+ ".TryCreateFamilyFacade";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.Families.IReadOnlyFamily family = {family} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The inner call writes the out parameter directly, so the caller receives whatever
            // facade the inner creator produced. Only the bool result is logged, not the facade
            // itself.
            var __result = __item0.TryCreateFamilyFacade(family, out facade)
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
    private readonly IConcurrentFamilyFacadesCreator __item0;
}
