using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Galmeria.Common.Logging;
using Galmeria.Interceptors;

namespace Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForValueTypeConvertersSchema
    : IValueTypeConvertersSchema
{
    private readonly IValueTypeConvertersSchema __item0;
    private readonly ILogger _logger;

    internal CallLoggerForValueTypeConvertersSchema(
        IValueTypeConvertersSchema __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public IReadOnlyList<IValueTypeConverter> Converters
    {
        get
        {
            string methodName =
                "Galmeria.ExpressionEvaluator.CommonFunctions.ValueTypeConverters.ValueTypeConvertersSchema.get_Converters";
            var arguments = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopWatch = Stopwatch.StartNew();

            try
            {
                IReadOnlyList<IValueTypeConverter> __returnValue = __item0.Converters;
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
}
