using Galmeria.GraphicSymbol;

namespace Galmeria.GraphicSymbol;

[Interceptors.InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThroughAttribute]
internal sealed class CallLoggerForProjectGraphicSymbolsFoldersProvider : Galmeria.GraphicSymbol.IProjectGraphicSymbolsFoldersProvider
{
    private readonly Galmeria.GraphicSymbol.IProjectGraphicSymbolsFoldersProvider __item0;
    private readonly Galmeria.Common.Logging.ILogger _logger;

    internal CallLoggerForProjectGraphicSymbolsFoldersProvider(Galmeria.GraphicSymbol.IProjectGraphicSymbolsFoldersProvider __value, Galmeria.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }


        public string Provide(global::Galmeria.Core.Container.ProjectScope.IProjectLocation projectLocation)
    {
        const string __methodName = "Galmeria.GraphicSymbol.ProjectGraphicSymbolsFoldersProvider.Provide";
        var __argumentsBuilder = new global::System.Text.StringBuilder();
        __argumentsBuilder.Append($"Galmeria.Core.Container.ProjectScope.IProjectLocation projectLocation = {projectLocation} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item0.Provide(projectLocation);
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
