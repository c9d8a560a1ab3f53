/*
 * Forwards Generate to a wrapped IValueObjectsComparatorsGenerator, logging the argument before
 * the call and the result with whole elapsed milliseconds after it, both at Debug. Exceptions are
 * logged as Warnings and rethrown unchanged, so the returned list and any failure are the wrapped
 * generator's own.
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
    /// With DebuggerStepThrough, stepping in skips this wrapper and reaches the wrapped generator.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForEnumComparatorsGenerator : IValueObjectsComparatorsGenerator
    {
        /// <summary>
        /// Sole source of the generated comparator list.
        /// </summary>
        private readonly IValueObjectsComparatorsGenerator __item0;
        private readonly ILogger _logger;
        internal CallLoggerForEnumComparatorsGenerator(IValueObjectsComparatorsGenerator __value, ILogger logger)
        {
            // The guards run before either field is set.
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        public ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
        {
            string methodName = "Galmeria.ValueObjectsComparison.Comparators.EnumComparatorsGenerator.Generate";
            var builder = new StringBuilder();
            // The list itself is interpolated, so its ToString output is logged rather than its
            // items; null renders as empty text.
            builder.Append($"System.Collections.Generic.IReadOnlyList<Galmeria.ModelsRepository.DataProvider.ITypeDefinition> typeDefinitions = {typeDefinitions} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, builder.ToString());
            // Started after the entry log so only Generate is timed.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item0.Generate(typeDefinitions);
                stopwatch.Stop();
                // Whole milliseconds only; a 1.3 ms call logs as 1.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception with its stack trace.
                throw;
            }
        }
    }
}
