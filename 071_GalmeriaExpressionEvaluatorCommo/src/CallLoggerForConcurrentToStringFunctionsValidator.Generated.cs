/*
 * Proxy shell that holds only a logger. Its constructor requires both the object passed in and the
 * logger to be non-null, and keeps just the logger.
 */
using System.Diagnostics;
using Galmeria.Common.Logging;
using Galmeria.Interceptors;

#pragma warning disable CC0021

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentToStringFunctionsValidator
    {
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentToStringFunctionsValidator(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
        }
    }
}
