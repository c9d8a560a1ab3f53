/*
 * Forwards GenerateFamilyFacadeCreator to a wrapped IConcurrentFamilyFacadeImplementationGenerator
 * and returns its creator unchanged. Around the call it logs the argument text, then the result
 * and elapsed milliseconds, or a warning with the exception before rethrowing it.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

using Galmeria.ModelsRepository.PredefinedFamilies;

#pragma warning disable SA1600

[Galmeria.Interceptors.InterceptorProxyClassAttribute]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentFamilyFacadeImplementationGenerator :
    IConcurrentFamilyFacadeImplementationGenerator
{
    internal CallLoggerForConcurrentFamilyFacadeImplementationGenerator(
        IConcurrentFamilyFacadeImplementationGenerator
        __value,
        Galmeria.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    public IFamilyFacadeCreator<IFamilyFacadeBase>
        GenerateFamilyFacadeCreator
    (
        IFamilyFacadeInformationProvider
        familyDescription
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeImplementationGenerator"
+ ".GenerateFamilyFacadeCreator";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        // The description is rendered through string interpolation, so its ToString text is what
        // gets logged. A null description interpolates as an empty string rather than throwing
        // here.
        __arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.IFamilyFacadeInformationProvider familyDescription = {familyDescription} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GenerateFamilyFacadeCreator(
familyDescription);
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
            // Rethrowing after the warning keeps the wrapper transparent: callers still receive
            // the inner generator's exception.
            throw;
        }
    }
    private readonly Galmeria.Common.Logging.ILogger _logger;
    private readonly IConcurrentFamilyFacadeImplementationGenerator __item0;
}
