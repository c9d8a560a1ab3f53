/*
 * Decorates an IConcurrentGuidCreator with call logging. NewGuid logs a Debug entry before
 * delegating, then logs the returned Guid and the elapsed milliseconds, and on an exception logs a
 * Warning and rethrows it. The constructor is internal, so only code in this assembly can create
 * the wrapper even though the class is public.
 */
namespace Galmeria.ModelsRepository
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Galmeria.Common.Logging;

    /// <summary>
    /// The <c>CallLogger</c> pattern decorator for <see cref="global::Galmeria.ModelsRepository.IConcurrentGuidCreator" />.
    /// </summary>
    [DebuggerStepThrough]
    [global::Galmeria.Interceptors.InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentGuidCreator : IConcurrentGuidCreator
    {
        internal CallLoggerForConcurrentGuidCreator(global::Galmeria.ModelsRepository.IConcurrentGuidCreator __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        private readonly global::Galmeria.ModelsRepository.IConcurrentGuidCreator __item0;

        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        /// <inheritdoc />
        public global::System.Guid NewGuid()
        {
            const string __methodName = "Galmeria.ModelsRepository.ConcurrentGuidCreator.NewGuid";
            // NewGuid takes no parameters, so the builder stays empty and the Arguments
            // placeholder is logged as an empty string.
            StringBuilder __arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // The Guid comes from the wrapped creator unchanged; this class adds no generation
                // logic of its own.
                global::System.Guid __returnValue = __item0.NewGuid();
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // Rethrowing with throw preserves the stack trace of the wrapped call.
                throw;
            }
        }
    }
}
