/*
 * Forwards the generic Create call to a wrapped
 * IConcurrentPropertyInstanceByAccessorProviderFactory. It logs the family and the optional set of
 * editable fields, then the returned provider with elapsed milliseconds, or a warning with any
 * exception before rethrowing it.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades;

using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Implementation.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using System.Collections.Generic;

#pragma warning disable SA1600

[Galmeria.Interceptors.InterceptorProxyClassAttribute]
[System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentPropertyInstanceByAccessorProviderFactory :
    IConcurrentPropertyInstanceByAccessorProviderFactory
{
    internal CallLoggerForConcurrentPropertyInstanceByAccessorProviderFactory(
        IConcurrentPropertyInstanceByAccessorProviderFactory __value,
        Galmeria.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// TFacade carries the same IPredefinedFamilyFacade constraint as on the interface. It is
    /// passed explicitly to the inner Create, so the inner factory is called with the same type
    /// argument.
    /// </summary>
    public IPropertyInstanceByAccessorProvider<TFacade>
        Create
    <
        TFacade
    >
    (
        IPredefinedFamily
        family, 
        ISet<DataFieldId>?
        editableFields
    )
        where TFacade: IPredefinedFamilyFacade
    {
        System.String __methodName =
"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentPropertyInstanceByAccessorProviderFactory"
+ ".Create";
        System.Text.StringBuilder __arguments = new System.Text.StringBuilder();
        __arguments.Append($"Galmeria.ModelsRepository.PredefinedFamilies.IPredefinedFamily family = {family} ");
        // editableFields may be null, and a null set interpolates as an empty string. A non-null
        // set is logged through its ToString; for HashSet<T> that text is the type name, not the
        // members.
        __arguments.Append($"System.Collections.Generic.ISet<Galmeria.ModelsRepository.DataProvider.DataFieldId>? editableFields = {editableFields} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName
, __arguments.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.Create<TFacade>(family, editableFields)
;
            __stopwatch.Stop();
            _logger.Debug(
"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName,
__result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch(System.Exception __exception)
        {
            // The exception is logged as a warning and then rethrown unchanged by the bare throw
            // below.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, 
__exception);
            throw;
        }
    }
    private readonly Galmeria.Common.Logging.ILogger _logger;
    private readonly IConcurrentPropertyInstanceByAccessorProviderFactory
        __item0;
}
