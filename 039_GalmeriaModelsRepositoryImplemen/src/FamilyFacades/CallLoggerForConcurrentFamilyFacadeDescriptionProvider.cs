/*
 * Wraps another IConcurrentFamilyFacadeDescriptionProvider and forwards both of its list
 * properties to it, logging each read. Each getter runs the same steps in order. It logs a debug
 * line with the method name and an empty argument string, starts a stopwatch and reads the inner
 * property. It then stops the timer, logs the returned list with the elapsed milliseconds and
 * returns that same object. If the inner getter throws, a warning carrying the exception is logged
 * and the exception is rethrown, so callers see the same failure they would get from the wrapped
 * provider.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

#pragma warning disable SA1600

[Galmeria.Interceptors.InterceptorProxyClassAttribute]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentFamilyFacadeDescriptionProvider :
    Galmeria.ModelsRepository.PredefinedFamilies.IConcurrentFamilyFacadeDescriptionProvider
{
    internal CallLoggerForConcurrentFamilyFacadeDescriptionProvider(
        Galmeria.ModelsRepository.PredefinedFamilies.IConcurrentFamilyFacadeDescriptionProvider
        __value,
        Galmeria.Common.Logging.ILogger logger)
    {
        // The wrapped provider and the logger are both checked here. Every later member uses both
        // fields without checking them again.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public Galmeria.Collections.WriteProtected.Constant.List.ConstantList<Galmeria.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription>
        PredefinedFamilyDescriptions
    {
        get
        {
            // The logged name is the wrapped class name without the CallLoggerFor prefix, plus the
            // get_ accessor form, so log lines read as if the inner provider had been called
            // directly.
            System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeDescriptionProvider"
+ ".get_PredefinedFamilyDescriptions";
            // A getter has no parameters, so the builder stays empty and the first debug line
            // always logs an empty Arguments value.
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item0.PredefinedFamilyDescriptions;
                // The timer is stopped only on the success path; when the inner getter throws, no
                // elapsed time is logged.
                __stopwatch.Stop();
                _logger.Debug(
"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,
__result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName
, __exception);
                // A bare throw rethrows the caught exception with its original stack trace, so the
                // wrapper adds log lines but does not change what the caller catches.
                throw;
            }
        }
    }
    public Galmeria.Collections.WriteProtected.Constant.List.ConstantList<Galmeria.ModelsRepository.PredefinedFamilies.IFamilyFacadeInformationProvider>
        CustomFamilyFacadeDescriptions
    {
        get
        {
            System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeDescriptionProvider"
+ ".get_CustomFamilyFacadeDescriptions";
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item0.CustomFamilyFacadeDescriptions;
                __stopwatch.Stop();
                _logger.Debug(
"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,
__result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch(System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName
, __exception);
                throw;
            }
        }
    }
    private readonly Galmeria.Common.Logging.ILogger _logger;
    private readonly Galmeria.ModelsRepository.PredefinedFamilies.IConcurrentFamilyFacadeDescriptionProvider
        __item0;
}
