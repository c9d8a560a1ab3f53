/*
 * Wraps an IConcurrentPropertyInstanceValueProvider and logs each call before passing it on to the
 * wrapped instance with the same arguments, then hands back whatever that instance returns. Each
 * of the six methods follows the same pattern: it builds a text of the input arguments, writes a
 * Debug entry, times the inner call with a Stopwatch, and writes a second Debug entry with the
 * result and the elapsed milliseconds. If the inner call throws, the exception is written at
 * Warning level and rethrown. The only state is the wrapped provider and the logger, both set once
 * in the constructor, so the wrapper adds no state of its own between calls.
 */
namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

// The DebuggerStepThrough attribute below makes the debugger step over this wrapper's members, so
// stepping into a call lands directly in the wrapped provider.
[global::Galmeria.Interceptors.InterceptorProxyClass]
#nullable enable
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentPropertyInstanceValueProvider : global::Galmeria.ModelsRepository.Implementation.ObjectsProperties.IConcurrentPropertyInstanceValueProvider
{
    /// <summary>
    /// Inner provider that does the real work; every public method forwards to it unchanged,
    /// including out parameters.
    /// </summary>
    private readonly global::Galmeria.ModelsRepository.Implementation.ObjectsProperties.IConcurrentPropertyInstanceValueProvider  __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
    /// <summary>
    /// Both arguments are checked before either field is assigned, so a null argument throws here
    /// and no wrapper with a null field can be built.
    /// </summary>
    internal CallLoggerForConcurrentPropertyInstanceValueProvider(global::Galmeria.ModelsRepository.Implementation.ObjectsProperties.IConcurrentPropertyInstanceValueProvider __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull<global::Galmeria.ModelsRepository.Implementation.ObjectsProperties.IConcurrentPropertyInstanceValueProvider>(__value);
        global::Guard.ThrowIf.Argument.IsNull<global::Galmeria.Common.Logging.ILogger>(logger);

        _logger = logger;
        this.__item0 = __value;
    }

    /// <summary>
    /// The out values value and evaluationDependencies are filled by the inner call and passed
    /// straight back; only the returned PropertyEvaluationState is logged, not the out values.
    /// </summary>
    public global::Galmeria.ModelsRepository.DataProvider.PropertyEvaluationState TryEvaluate<T>(global::Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess connectionDataAccess, global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId, global::Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription description, out T value, out global::Galmeria.ModelsRepository.DataProvider.EvaluationDependencies evaluationDependencies)
    {
        // The logged name is that of the wrapped implementation's method, not of this wrapper, so
        // log entries read as if the provider itself had been called.
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyInstanceValueProvider.TryEvaluate";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        // Each argument adds text of the form "type name = value " with a trailing space, where
        // value is the argument's ToString(); a null argument becomes an empty string after "=".
        argumentsBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connectionDataAccess)} = {connectionDataAccess} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.InstanceFieldId {nameof(fieldId)} = {fieldId} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription {nameof(description)} = {description} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        // The timer starts after the "is called" entry, so the elapsed time covers the inner call
        // but not the building or writing of the argument text.
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var @__resultValue = __item0.TryEvaluate<T>(connectionDataAccess, fieldId, description, out value, out evaluationDependencies);
            // Stopped before the result is logged so the time spent writing the log entry is not
            // counted.
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number of milliseconds with the fraction dropped, so
            // a call taking 0.9 ms is logged as 0 ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, @__resultValue, stopwatch.ElapsedMilliseconds);
            return @__resultValue;
        }
        catch (global::System.Exception ex)
        {
            // On failure no elapsed time is logged; the exception itself is passed to the logger
            // as the second template argument.
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            // A bare throw rethrows the same exception object with its original stack trace, so
            // callers see the same failure they would get without the wrapper.
            throw;
        }
    }

    /// <summary>
    /// Same pattern as TryEvaluate, but with no out parameters, and evaluableValue is logged as a
    /// fourth argument.
    /// </summary>
    public global::Galmeria.ModelsRepository.DataProvider.PropertyEvaluationState CalculateEvaluationStateForCandidateValue<T>(global::Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess connectionDataAccess, global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId, global::Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription description, global::Galmeria.ModelsRepository.DataProvider.EvaluableFields.IEvaluableValue evaluableValue)
    {
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyInstanceValueProvider.CalculateEvaluationStateForCandidateValue";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        argumentsBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connectionDataAccess)} = {connectionDataAccess} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.InstanceFieldId {nameof(fieldId)} = {fieldId} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription {nameof(description)} = {description} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.EvaluableFields.IEvaluableValue {nameof(evaluableValue)} = {evaluableValue} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var @__resultValue = __item0.CalculateEvaluationStateForCandidateValue<T>(connectionDataAccess, fieldId, description, evaluableValue);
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
    /// The IEvaluableValue constraint and MaybeNullWhen(false) match the wrapped method, so when it
    /// returns false, value may be null here too; only the bool result is logged, not value or
    /// depth.
    /// </summary>
    public bool TryGetInstanceValue<T>(global::Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess connectionDataAccess, global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId, global::Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription description, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]out T value, out int depth)
        where T : global::Galmeria.ModelsRepository.DataProvider.EvaluableFields.IEvaluableValue
    {
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyInstanceValueProvider.TryGetInstanceValue";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        argumentsBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connectionDataAccess)} = {connectionDataAccess} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.InstanceFieldId {nameof(fieldId)} = {fieldId} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription {nameof(description)} = {description} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var @__resultValue = __item0.TryGetInstanceValue<T>(connectionDataAccess, fieldId, description, out value, out depth);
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
    /// Arguments are logged in this method's own parameter order (readAccess, propertyDescription,
    /// instanceFieldId); openedDepth is passed back from the inner call but not logged.
    /// </summary>
    public bool IsInstanceValueOpened(global::Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess readAccess, global::Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription propertyDescription, global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId instanceFieldId, out int openedDepth)
    {
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyInstanceValueProvider.IsInstanceValueOpened";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        argumentsBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(readAccess)} = {readAccess} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription {nameof(propertyDescription)} = {propertyDescription} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.InstanceFieldId {nameof(instanceFieldId)} = {instanceFieldId} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var @__resultValue = __item0.IsInstanceValueOpened(readAccess, propertyDescription, instanceFieldId, out openedDepth);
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
    /// Only two arguments are logged here, with the formula first, matching the parameter order.
    /// </summary>
    public bool TryCompileFormula(global::Galmeria.ModelsRepository.DataProvider.EvaluableFields.IFormulaValue formulaValue, global::Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess connectionDataAccess)
    {
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyInstanceValueProvider.TryCompileFormula";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.EvaluableFields.IFormulaValue {nameof(formulaValue)} = {formulaValue} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connectionDataAccess)} = {connectionDataAccess} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var @__resultValue = __item0.TryCompileFormula(formulaValue, connectionDataAccess);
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
    /// Logs just the connection and the field id, since this method takes no property description;
    /// the out value comes from the inner call and is not logged.
    /// </summary>
    public bool TryGetCurrentContextInstanceValue<T>(global::Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess connectionDataAccess, global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId instanceFieldId, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)]out T value)
        where T : global::Galmeria.ModelsRepository.DataProvider.EvaluableFields.IEvaluableValue
    {
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.ConcurrentPropertyInstanceValueProvider.TryGetCurrentContextInstanceValue";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        argumentsBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connectionDataAccess)} = {connectionDataAccess} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.InstanceFieldId {nameof(instanceFieldId)} = {instanceFieldId} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var @__resultValue = __item0.TryGetCurrentContextInstanceValue<T>(connectionDataAccess, instanceFieldId, out value);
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
}
#nullable restore
