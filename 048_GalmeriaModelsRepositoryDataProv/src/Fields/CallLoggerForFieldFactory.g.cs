using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.DataProvider.Fields;

[DebuggerStepThrough]
[InterceptorProxyClass()]
internal sealed class CallLoggerForFieldFactory : IFieldFactory
{
    private readonly IFieldFactory __item0;
    private readonly ILogger _logger;

    internal CallLoggerForFieldFactory(IFieldFactory __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    [SuppressMessage("Blocker Code Smell", "S2583")]
    public IDataField CreateField(Type fieldType)
    {
        var methodName = "Galmeria.ModelsRepository.DataProvider.Fields.FieldFactory.CreateField";
        var argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"System.Type fieldType = {fieldType} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName,
                    argumentsBuilder.ToString());
        var watch = Stopwatch.StartNew();
        try
        {
            var _returnValue = __item0.CreateField(fieldType);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName, _returnValue, watch.ElapsedMilliseconds);
            return _returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    [SuppressMessage("Blocker Code Smell", "S2583")]
    public IDataField CreateField<T>(T value)
    {
        var methodName = "Galmeria.ModelsRepository.DataProvider.Fields.FieldFactory.CreateField";
        var argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"{typeof(T)} value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName,
                    argumentsBuilder.ToString());
        var watch = Stopwatch.StartNew();
        try
        {
            var _returnValue = __item0.CreateField<T>(value);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName, _returnValue, watch.ElapsedMilliseconds);
            return _returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    [SuppressMessage("Blocker Code Smell", "S2583")]
    public IDictionary CreateReferenceDictionary(Type keyType)
    {
        var methodName = "Galmeria.ModelsRepository.DataProvider.Fields.FieldFactory.CreateReferenceDictionary";
        var argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"System.Type keyType = {keyType} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName,
                    argumentsBuilder.ToString());
        var watch = Stopwatch.StartNew();
        try
        {
            var _returnValue = __item0.CreateReferenceDictionary(keyType);
            watch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName, _returnValue, watch.ElapsedMilliseconds);
            return _returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

}
