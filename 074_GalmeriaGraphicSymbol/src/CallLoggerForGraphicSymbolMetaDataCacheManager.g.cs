using Galmeria.GraphicSymbol;

namespace Galmeria.GraphicSymbol;

[Interceptors.InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThroughAttribute]
internal sealed class CallLoggerForGraphicSymbolMetaDataCacheManager : Galmeria.GraphicSymbol.IGraphicSymbolMetaDataCacheManager
{
    private readonly Galmeria.GraphicSymbol.IGraphicSymbolMetaDataCacheManager __item0;
    private readonly Galmeria.Common.Logging.ILogger _logger;

    internal CallLoggerForGraphicSymbolMetaDataCacheManager(Galmeria.GraphicSymbol.IGraphicSymbolMetaDataCacheManager __value, Galmeria.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }


        public void SaveMetaData(global::Galmeria.GraphicSymbol.GraphicSymbolMetaData metaData, string filePath)
    {
        const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolMetaDataCacheManager.SaveMetaData";
        var __argumentsBuilder = new global::System.Text.StringBuilder();
        __argumentsBuilder.Append($"Galmeria.GraphicSymbol.GraphicSymbolMetaData metaData = {metaData} ");
        __argumentsBuilder.Append($"string filePath = {filePath} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.SaveMetaData(metaData, filePath);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch(Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
        public global::Galmeria.GraphicSymbol.GraphicSymbolMetaData LoadMetaData(string filePath)
    {
        const string __methodName = "Galmeria.GraphicSymbol.GraphicSymbolMetaDataCacheManager.LoadMetaData";
        var __argumentsBuilder = new global::System.Text.StringBuilder();
        __argumentsBuilder.Append($"string filePath = {filePath} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.LoadMetaData(filePath);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch(Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
}
