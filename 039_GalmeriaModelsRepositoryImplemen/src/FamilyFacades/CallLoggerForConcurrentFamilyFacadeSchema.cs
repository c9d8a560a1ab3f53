/*
 * Wraps an IConcurrentFamilyFacadeSchema and forwards each of its members to it. These cover
 * predefined family descriptions by interface type or by facade id, custom family descriptions and
 * their ids by interface type, and the type for a facade id. They also cover the transient family
 * id of a predefined description, the facade ids under a base type, and the list of predefined
 * descriptions. Each member logs a debug line with the method name and argument text, times only
 * the inner call, logs the result with elapsed milliseconds and returns that result unchanged. On
 * an exception it logs a warning and rethrows, so the inner schema's results and failures reach
 * callers as they are.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.List;

#pragma warning disable SA1600

[Galmeria.Interceptors.InterceptorProxyClassAttribute]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentFamilyFacadeSchema :
    Galmeria.ModelsRepository.PredefinedFamilies.IConcurrentFamilyFacadeSchema
{
    internal CallLoggerForConcurrentFamilyFacadeSchema(
        Galmeria.ModelsRepository.PredefinedFamilies.IConcurrentFamilyFacadeSchema __value,
        Galmeria.Common.Logging.ILogger logger)
    {
        // Only the wrapped schema and the logger are stored. The wrapper keeps no cache of its
        // own, so each lookup reaches the inner schema.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// This is the lookup by interface type. The argument is logged through Type's ToString text,
    /// and a null type interpolates as an empty string.
    /// </summary>
    public Galmeria.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription
        GetPredefinedFamilyDescription
    (
        System.Type
        ifaceType
    )
    {
        // Both GetPredefinedFamilyDescription overloads log the same method name. Log readers tell
        // them apart only by the argument text, which starts with System.Type here and with the
        // FamilyFacadeId type name in the other overload.
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema"
+ ".GetPredefinedFamilyDescription";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"System.Type ifaceType = {ifaceType} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        // The stopwatch starts after the argument text is built and the first debug line is
        // written, so the elapsed time covers only the inner schema call.
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetPredefinedFamilyDescription(ifaceType)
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
    /// <summary>
    /// This is the overload keyed by facade id. The id is logged through its ToString text.
    /// </summary>
    public Galmeria.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription
        GetPredefinedFamilyDescription
    (
        Galmeria.ModelsRepository.DataProvider.FamilyFacadeId
        facadeId
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema"
+ ".GetPredefinedFamilyDescription";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.DataProvider.FamilyFacadeId facadeId = {facadeId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetPredefinedFamilyDescription(facadeId)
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
    /// <summary>
    /// Returns the custom family description for an interface type. GetCustomFamilyDescriptionId
    /// below takes the same kind of argument and returns a FamilyFacadeId instead.
    /// </summary>
    public Galmeria.ModelsRepository.PredefinedFamilies.IFamilyFacadeInformationProvider
        GetCustomFamilyDescription
    (
        System.Type
        ifaceType
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema"
+ ".GetCustomFamilyDescription";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"System.Type ifaceType = {ifaceType} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetCustomFamilyDescription(ifaceType);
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
    /// Forwards the interface type to the inner schema and returns the FamilyFacadeId it gives.
    /// GetTypeByFamilyId takes a FamilyFacadeId and returns a Type.
    /// </summary>
    public Galmeria.ModelsRepository.DataProvider.FamilyFacadeId
        GetCustomFamilyDescriptionId
    (
        System.Type
        ifaceType
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema"
+ ".GetCustomFamilyDescriptionId";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"System.Type ifaceType = {ifaceType} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetCustomFamilyDescriptionId(ifaceType)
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
    /// <summary>
    /// The facade id is logged by its ToString text, and the returned Type appears as ReturnValue
    /// in the second debug line.
    /// </summary>
    public System.Type GetTypeByFamilyId
    (
        Galmeria.ModelsRepository.DataProvider.FamilyFacadeId
        facadeId
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema"
+ ".GetTypeByFamilyId";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.DataProvider.FamilyFacadeId facadeId = {facadeId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetTypeByFamilyId(facadeId);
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
    /// Returns a RepositoryObjectId rather than a FamilyFacadeId. The description object is logged
    /// through its ToString text.
    /// </summary>
    public Galmeria.ModelsRepository.DataProvider.RepositoryObjectId
        GetPredefinedTransientFamilyId
    (
        Galmeria.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription
        familyDescription
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema"
+ ".GetPredefinedTransientFamilyId";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription familyDescription = {familyDescription} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetPredefinedTransientFamilyId
(familyDescription);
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
    /// The returned ConstantList is passed as the ReturnValue property, so how much of its content
    /// appears in the log depends on how the logger renders that list type.
    /// </summary>
    public ConstantList<Galmeria.ModelsRepository.DataProvider.FamilyFacadeId>
        GetFacadeIdsByBaseType
    (
        System.Type
        baseType
    )
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema"
+ ".GetFacadeIdsByBaseType";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"System.Type baseType = {baseType} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetFacadeIdsByBaseType(baseType);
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
    /// The property getter has no arguments, so the Arguments value in its first debug line is
    /// always empty.
    /// </summary>
    public ConstantList<IPredefinedFamilyDescription>
        PredefinedFamilyDescriptions
    {
        get
        {
            System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeSchema"
+ ".get_PredefinedFamilyDescriptions";
            System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item0.PredefinedFamilyDescriptions;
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
                // A bare throw keeps the original stack trace after the warning has been written.
                throw;
            }
        }
    }
    /// <summary>
    /// Both fields are set once in the constructor and are readonly, so every call on this wrapper
    /// uses the same logger and inner schema.
    /// </summary>
    private readonly Galmeria.Common.Logging.ILogger _logger;
    private readonly Galmeria.ModelsRepository.PredefinedFamilies.IConcurrentFamilyFacadeSchema
        __item0;
}
