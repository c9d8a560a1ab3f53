/*
 * Wraps a converter schema and logs both of its members in the same way. Each member writes a
 * debug entry when called, runs the wrapped member under a stopwatch, and writes a debug entry
 * with the result and elapsed milliseconds. On an exception it writes a warning and rethrows the
 * same exception. The generic GetConverter takes no value arguments, so its logged argument text
 * is always empty and its type arguments do not appear in the log.
 */
using System;
using System.Collections.Generic;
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
    sealed class CallLoggerForConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema : IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema
    {
        private readonly IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Null checks run before assignment, so a built instance always has both the target and
        /// the logger.
        /// </summary>
        internal CallLoggerForConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> GetConverter<TSerializedValue, TProperty>()
        {
            const string methodName = $"Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema.GetConverter";

            // Left empty because the method has only type parameters, so the call entry ends with
            // an empty Arguments value.
            var parameterValues = new StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", methodName, parameterValues.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetConverter<TSerializedValue, TProperty>();
                stopwatch.Stop();
                
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public IEnumerable<ISerializedAsDifferentTypeFamilyFacadePropertyConverter> Converters
        {
            get
            {
                // The namespace segments come from nameof and are checked at compile time; the
                // class and getter segments are plain text and are not checked.
                const string methodName = $"{nameof(Galmeria)}.{nameof(ModelsRepository)}.{nameof(Implementation)}.{nameof(FamilyFacades)}.ConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema.get_Converters";

                var parameterValues = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, parameterValues.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Only reading the property is timed. The returned sequence is enumerated
                    // later, outside this stopwatch and outside the try block, so exceptions
                    // raised during enumeration are not logged here.
                    var result = __item0.Converters;
                    stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);

                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
