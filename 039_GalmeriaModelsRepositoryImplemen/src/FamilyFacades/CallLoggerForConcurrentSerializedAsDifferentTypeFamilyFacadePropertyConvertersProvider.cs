/*
 * Logs calls to a converter provider that it wraps and forwards to. Each GetConverter call writes
 * a debug entry with both type arguments, then runs the wrapped provider under a stopwatch. After
 * that it writes a debug entry with the result and the elapsed milliseconds. If the wrapped call
 * throws, a warning with the exception is written and the same exception is rethrown, so callers
 * see no change in behaviour apart from the log.
 */
using System;
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    sealed class CallLoggerForConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider : IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider
    {
        private readonly IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are checked for null before either field is set, so a constructed
        /// instance always holds a target and a logger.
        /// </summary>
        internal CallLoggerForConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public ISerializedAsDifferentTypeFamilyFacadePropertyConverter GetConverter(Type serializedValueType, Type propertyType)
        {
            const string methodName = $"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersProvider.GetConverter";

            var parameterValues = new StringBuilder();
            parameterValues.Append($"System.Type serializedValueType = {serializedValueType} ");
            parameterValues.Append($"System.Type propertyType = {propertyType} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, parameterValues.ToString());

            // Started after the call entry is logged, so the measured time covers only the wrapped
            // call and not the message formatting.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetConverter(serializedValueType, propertyType);
                stopwatch.Stop();
                
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace; no elapsed time is logged on this
                // path.
                throw;
            }
        }
    }
}
