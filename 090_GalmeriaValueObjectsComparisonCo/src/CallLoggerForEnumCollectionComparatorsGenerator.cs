/*
 * Wraps an IValueObjectsComparatorsGenerator and forwards Generate to it, logging the argument at
 * Debug before the call and the result with whole elapsed milliseconds at Debug after it. A
 * throwing call is logged as a Warning and the same exception is rethrown.
 */
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;

using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;
using Galmeria.Common.Logging;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this wrapper into the wrapped generator.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForEnumCollectionComparatorsGenerator : IValueObjectsComparatorsGenerator
    {
        /// <summary>
        /// The generator that produces every list Generate returns.
        /// </summary>
        private readonly IValueObjectsComparatorsGenerator __item0;
        private readonly ILogger _logger;
        internal CallLoggerForEnumCollectionComparatorsGenerator(IValueObjectsComparatorsGenerator __value, ILogger logger)
        {
            // Both arguments are guarded before any field is assigned.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
        {
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.EnumCollectionComparatorsGenerator.Generate";
            var builder = new StringBuilder();
            // Only the list object's own ToString output is logged, not its items; a null list
            // logs as empty text.
            builder.Append($"System.Collections.Generic.IReadOnlyList<Galmeria.ModelsRepository.DataProvider.ITypeDefinition> typeDefinitions = {typeDefinitions} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
            // Timing covers only the wrapped Generate call.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.Generate(typeDefinitions);
                stopwatch.Stop();
                // Elapsed time is in whole milliseconds, so 0.6 ms logs as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
