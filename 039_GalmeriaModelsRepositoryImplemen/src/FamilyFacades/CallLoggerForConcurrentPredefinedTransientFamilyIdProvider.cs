/*
 * Wraps one object that serves two interfaces. IConcurrentPredefinedTransientFamilyIdProvider
 * supplies object ids for predefined family descriptions and a model id.
 * IConcurrentTransientFamilyIdentificationService answers whether a family id is transient. The
 * constructor takes that object untyped and casts it to both interfaces, keeping one reference per
 * interface. GetObjectId and GetModelId go through the first reference and IsTransientFamily
 * through the second. Each call is logged with its arguments, timed, logged again with its result
 * and returned unchanged, while exceptions are logged as warnings and rethrown.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;

#pragma warning disable SA1600

[Galmeria.Interceptors.InterceptorProxyClassAttribute]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentPredefinedTransientFamilyIdProvider :
    IConcurrentPredefinedTransientFamilyIdProvider,
    Galmeria.ModelsRepository.Families.IConcurrentTransientFamilyIdentificationService
{
    /// <summary>
    /// Taking System.Object lets a single instance back both interfaces. The casts below decide at
    /// runtime whether it actually does.
    /// </summary>
    internal CallLoggerForConcurrentPredefinedTransientFamilyIdProvider(
        System.Object
        __value,
        Galmeria.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // Explicit casts throw InvalidCastException if the object lacks either interface. An
        // instance that implements only one of them is therefore rejected at construction instead
        // of on first use.
        __item0 =
            (Galmeria.ModelsRepository.Implementation.FamilyFacades.IConcurrentPredefinedTransientFamilyIdProvider)__value;
        __item1 =
            (Galmeria.ModelsRepository.Families.IConcurrentTransientFamilyIdentificationService)__value;
    }
    public Galmeria.ModelsRepository.DataProvider.RepositoryObjectId
        GetObjectId
    (
        Galmeria.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription
        familyDescription
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentPredefinedTransientFamilyIdProvider"
+ ".GetObjectId";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription familyDescription = {familyDescription} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetObjectId(familyDescription);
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
    /// <summary>
    /// Takes no arguments, so the logged argument text is empty. The call goes through the
    /// id-provider reference.
    /// </summary>
    public Galmeria.ModelsRepository.DataProvider.ModelId GetModelId()
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentPredefinedTransientFamilyIdProvider"
+ ".GetModelId";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetModelId();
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
    public bool IsTransientFamily
    (
        Galmeria.ModelsRepository.DataProvider.FamilyId
        familyId
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentPredefinedTransientFamilyIdProvider"
+ ".IsTransientFamily";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // This is the only member routed through the second reference, which holds the same
            // object as the first, cast to the other interface.
            var __result = __item1.IsTransientFamily(familyId);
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
    /// <summary>
    /// The logger is shared by all three members. The two readonly references below always point to
    /// the one object given to the constructor.
    /// </summary>
    private readonly Galmeria.Common.Logging.ILogger _logger;
    private readonly Galmeria.ModelsRepository.Implementation.FamilyFacades.IConcurrentPredefinedTransientFamilyIdProvider
        __item0;
    private readonly Galmeria.ModelsRepository.Families.IConcurrentTransientFamilyIdentificationService
        __item1;
}
