/*
 * Wraps another IConcurrentDeprecatableRestorer so that each Restore call is logged. It logs a
 * Debug entry with the formatted arguments before delegating, a Debug entry with the elapsed
 * milliseconds after a normal return, and a Warning carrying the exception before rethrowing it.
 * The wrapped restorer and the logger are set once in the constructor and are read-only
 * afterwards.
 */
namespace Galmeria.ModelsRepository
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.Objects;
    using Galmeria.Common.Logging;

    [DebuggerStepThrough]
    [global::Galmeria.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDeprecatableRestorer : IConcurrentDeprecatableRestorer
    {
        internal CallLoggerForConcurrentDeprecatableRestorer(global::Galmeria.ModelsRepository.IConcurrentDeprecatableRestorer __value, global::Galmeria.Common.Logging.ILogger logger)
        {
            // Both dependencies are checked here, so Restore can use them without its own null
            // checks.
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        private readonly global::Galmeria.ModelsRepository.IConcurrentDeprecatableRestorer __item0;

        private readonly global::Galmeria.Common.Logging.ILogger _logger;

        public void Restore(ICloningRepositoryAccess access, IDeprecatable deprecatable)
        {
            const string __methodName = "Galmeria.ModelsRepository.ConcurrentDeprecatableRestorer.Restore";
            StringBuilder __arguments = new StringBuilder();
            // Arguments are rendered through string interpolation, so a null argument shows up as
            // empty text instead of failing.
            __arguments.Append($"Galmeria.ModelsRepository.Connection.ICloningRepositoryAccess access = {access} ");
            __arguments.Append($"Galmeria.ModelsRepository.Objects.IDeprecatable deprecatable = {deprecatable} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.Restore(access, deprecatable);
                // The stopwatch is stopped only on the success path; the elapsed time is not
                // logged when the wrapped call throws.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                // A bare throw keeps the original stack trace, so callers see the wrapped
                // restorer's exception unchanged.
                throw;
            }
        }
    }
}
