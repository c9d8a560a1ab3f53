/*
 * Wraps a schema and logs each read of its function list. It writes a debug entry before the call
 * and another with the result and elapsed milliseconds after it. On failure it logs a warning with
 * the exception and rethrows. The wrapped schema and the logger are fixed in the constructor.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.Logging;
using Galmeria.Interceptors;

#pragma warning disable CC0021

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentCustomFunctionsSchema : IConcurrentCustomFunctionsSchema
    {
        private readonly IConcurrentCustomFunctionsSchema __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentCustomFunctionsSchema(IConcurrentCustomFunctionsSchema __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = __value;
        }

        public ConstantList<ICustomFunction> CustomFunctions
        {
            get
            {
                // The logged name is the wrapped schema's getter, not this proxy's, so log entries
                // name the implementation.
                const string methodName = "Galmeria.ExpressionEvaluator.CommonFunctions.ConcurrentCustomFunctionsSchema.get_CustomFunctions";

                StringBuilder formattedArguments = new StringBuilder();
                // A property getter has no arguments, so the builder stays empty and an empty
                // string is logged.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, formattedArguments.ToString());

                // Timing starts after the entry log, so the cost of logging is not counted.
                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    var returnValue = __item0.CustomFunctions;
                    
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                        stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    // A bare throw keeps the original stack trace; the failure is logged, not
                    // swallowed.
                    throw;
                }
            }
        }
    }
}
