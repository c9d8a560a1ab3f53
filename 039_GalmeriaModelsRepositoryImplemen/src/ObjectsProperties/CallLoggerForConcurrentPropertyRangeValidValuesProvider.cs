/*
 * Wraps an IConcurrentPropertyRangeValidValuesProvider, logging each call and its timing before
 * passing it to the wrapped instance with the same arguments. A Debug entry lists the arguments,
 * the inner call is timed with a Stopwatch, and a second Debug entry records the outcome.
 * Exceptions are logged at Warning level and rethrown unchanged.
 */
namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

[global::Galmeria.Interceptors.InterceptorProxyClass]
#nullable enable
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentPropertyRangeValidValuesProvider : global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentPropertyRangeValidValuesProvider
{
    private readonly global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentPropertyRangeValidValuesProvider  __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
    internal CallLoggerForConcurrentPropertyRangeValidValuesProvider(global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentPropertyRangeValidValuesProvider __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull<global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentPropertyRangeValidValuesProvider>(__value);
        global::Guard.ThrowIf.Argument.IsNull<global::Galmeria.Common.Logging.ILogger>(logger);

        _logger = logger;
        this.__item0 = __value;
    }

    /// <summary>
    /// Logs the returned RangeValues through its ToString() in the second Debug entry, along with
    /// the elapsed whole milliseconds.
    /// </summary>
    public global::Galmeria.CommonValueObjects.RangeValues GetRangeValidValues(global::Galmeria.ModelsRepository.ObjectsProperties.IReadOnlyPropertyInstance propertyInstance)
    {
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyRangeValidValuesProvider.GetRangeValidValues";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        argumentsBuilder.Append($"Galmeria.ModelsRepository.ObjectsProperties.IReadOnlyPropertyInstance {nameof(propertyInstance)} = {propertyInstance} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var @__resultValue = __item0.GetRangeValidValues(propertyInstance);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, @__resultValue, stopwatch.ElapsedMilliseconds);
            return @__resultValue;
        }
        catch (global::System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Both the field id and the new range are written into the argument text before the inner
    /// call, so the log shows the values that were requested even if the inner call throws.
    /// </summary>
    public void SetRangeValidValues(global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId, global::Galmeria.CommonValueObjects.RangeValues values)
    {
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyRangeValidValuesProvider.SetRangeValidValues";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.InstanceFieldId {nameof(fieldId)} = {fieldId} ");
        argumentsBuilder.Append($"Galmeria.CommonValueObjects.RangeValues {nameof(values)} = {values} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            __item0.SetRangeValidValues(fieldId, values);
            stopwatch.Stop();
            // This method returns nothing, so the completion entry carries only the method name
            // and the elapsed time.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }
}
#nullable restore
