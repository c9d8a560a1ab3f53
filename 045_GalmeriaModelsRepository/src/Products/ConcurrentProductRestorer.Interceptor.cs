/*
 * Logging proxy for a restorer of deprecatable objects. Each call is logged at Debug with its
 * arguments before it runs and with its elapsed milliseconds after. It is then passed unchanged to
 * the decorated restorer, and failures are logged as Warnings and rethrown.
 */
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Objects;
using Galmeria.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Galmeria.ModelsRepository.Products
{
    /// <summary>
    /// Internal sealed proxy, so only code in this assembly can wrap a restorer with it. Its log
    /// entries carry the ConcurrentProductRestorer method names.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductRestorer : IConcurrentSpecificDeprecatableRestorer
    {
        private readonly IConcurrentSpecificDeprecatableRestorer _decorated;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentProductRestorer(IConcurrentSpecificDeprecatableRestorer decorated, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _decorated = decorated;
        }

        /// <summary>
        /// Logs the query and its boolean answer. The answer comes only from the decorated
        /// restorer, so the proxy cannot change which objects are accepted.
        /// </summary>
        public bool CanWorkWith(IDeprecatable deprecatable)
        {
            const string methodName = "Galmeria.ModelsRepository.Products.ConcurrentProductRestorer.CanWorkWith";

            var arguments = new StringBuilder();
            arguments.Append($"Galmeria.ModelsRepository.Objects.IDeprecatable deprecatable = {deprecatable} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _decorated.CanWorkWith(deprecatable);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Logs both arguments and forwards the restore. If the decorated restorer throws, the
        /// Warning is written and the same exception reaches the caller with its stack trace.
        /// </summary>
        public void Restore(ICloningRepositoryAccess access, IDeprecatable deprecatable)
        {
            const string methodName = "Galmeria.ModelsRepository.Products.ConcurrentProductRestorer.Restore";

            var arguments = new StringBuilder();
            arguments.Append($"Galmeria.ModelsRepository.Connection.ICloningRepositoryAccess access = {access} ");
            arguments.Append($"Galmeria.ModelsRepository.Objects.IDeprecatable deprecatable = {deprecatable} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                _decorated.Restore(access, deprecatable);
                stopwatch.Stop();
                // Restore returns void, so this success entry carries only the elapsed time, not a
                // return value.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
}
