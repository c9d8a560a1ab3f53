using Galmeria.GraphicSymbol;

namespace Galmeria.GraphicSymbol;

[Interceptors.InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThroughAttribute]
internal sealed class CallLoggerForModelGraphicSymbolsFoldersProvider : Galmeria.GraphicSymbol.IModelGraphicSymbolsFoldersProvider, Galmeria.GraphicSymbol.IGraphicSymbolsFoldersProvider
{
    private readonly Galmeria.GraphicSymbol.IGraphicSymbolsFoldersProvider __item0;
    private readonly Galmeria.GraphicSymbol.IModelGraphicSymbolsFoldersProvider __item1;
    private readonly Galmeria.Common.Logging.ILogger _logger;

    internal CallLoggerForModelGraphicSymbolsFoldersProvider(object __value, Galmeria.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = ((Galmeria.GraphicSymbol.IGraphicSymbolsFoldersProvider)__value);
        __item1 = ((Galmeria.GraphicSymbol.IModelGraphicSymbolsFoldersProvider)__value);
    }


        public string GetGraphicSymbolsCacheFolder(string originalFileName)
    {
        const string __methodName = "Galmeria.GraphicSymbol.ModelGraphicSymbolsFoldersProvider.GetGraphicSymbolsCacheFolder";
        var __argumentsBuilder = new global::System.Text.StringBuilder();
        __argumentsBuilder.Append($"string originalFileName = {originalFileName} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.GetGraphicSymbolsCacheFolder(originalFileName);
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
        
        public string GraphicSymbolsFolder
        {
            get
            {
                const string __methodName = "Galmeria.GraphicSymbol.ModelGraphicSymbolsFoldersProvider.get_GraphicSymbolsFolder";
                var __argumentsBuilder = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __returnValue = __item0.GraphicSymbolsFolder;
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
}
