/*
 * Wraps an IPropertyInstanceFactory and logs each CreatePropertyInstance call around the wrapped
 * factory. The connection, family id and property description are written at Debug level before
 * the inner call runs. The created IPropertyInstance and the whole milliseconds taken are logged
 * afterwards. Any exception is logged at Warning level and rethrown with its original stack trace.
 */
namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

[global::Galmeria.Interceptors.InterceptorProxyClass]
#nullable enable
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForPropertyInstanceFactory : global::Galmeria.ModelsRepository.Implementation.ObjectsProperties.IPropertyInstanceFactory
{
    private readonly global::Galmeria.ModelsRepository.Implementation.ObjectsProperties.IPropertyInstanceFactory  __item0;
    private readonly global::Galmeria.Common.Logging.ILogger _logger;
    internal CallLoggerForPropertyInstanceFactory(global::Galmeria.ModelsRepository.Implementation.ObjectsProperties.IPropertyInstanceFactory __value, global::Galmeria.Common.Logging.ILogger logger)
    {
        global::Guard.ThrowIf.Argument.IsNull<global::Galmeria.ModelsRepository.Implementation.ObjectsProperties.IPropertyInstanceFactory>(__value);
        global::Guard.ThrowIf.Argument.IsNull<global::Galmeria.Common.Logging.ILogger>(logger);

        _logger = logger;
        this.__item0 = __value;
    }

    /// <summary>
    /// Returns the very instance the wrapped factory creates; the wrapper itself never builds or
    /// changes a property instance.
    /// </summary>
    public global::Galmeria.ModelsRepository.ObjectsProperties.IPropertyInstance CreatePropertyInstance(global::Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess connectionDataAccess, global::Galmeria.ModelsRepository.DataProvider.FamilyId familyId, global::Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription propertyDescription)
    {
        const string MethodName = "Galmeria.ModelsRepository.Implementation.ObjectsProperties.PropertyInstanceFactory.CreatePropertyInstance";
        var argumentsBuilder = new global::System.Text.StringBuilder();
        argumentsBuilder.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess {nameof(connectionDataAccess)} = {connectionDataAccess} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.DataProvider.FamilyId {nameof(familyId)} = {familyId} ");
        argumentsBuilder.Append($"Galmeria.ModelsRepository.ObjectsProperties.IPropertyDescription {nameof(propertyDescription)} = {propertyDescription} ");

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, argumentsBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var @__resultValue = __item0.CreatePropertyInstance(connectionDataAccess, familyId, propertyDescription);
            stopwatch.Stop();
            // The created instance appears in the log through its ToString() text.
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
