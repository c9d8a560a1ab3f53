/*
 * Logs calls to a common-data initializer that it wraps. Initialize writes a debug entry with the
 * access argument and runs the wrapped initializer under a stopwatch. It then writes a debug entry
 * with only the elapsed milliseconds, because the method returns nothing. An exception is logged
 * as a warning and rethrown unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Connection;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    sealed class CallLoggerForFamiliesByTemplateLabelObjectsInitializer : IRepositoryCommonDataInitializer
    {
        private readonly IRepositoryCommonDataInitializer __item0;
        private readonly ILogger _logger;

        internal CallLoggerForFamiliesByTemplateLabelObjectsInitializer(IRepositoryCommonDataInitializer __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public void Initialize(IRepositoryConnectionDataAccess access)
        {
            const string methodName = $"{nameof(Galmeria)}.{nameof(ModelsRepository)}.{nameof(Implementation)}.{nameof(FamilyFacades)}.FamiliesByTemplateLabelObjectsInitializer.{nameof(Initialize)}";

            var parameterValues = new StringBuilder();
            // The access object is formatted with its ToString, and a null argument becomes empty
            // text in the message. This formatting runs before the try block, so anything it
            // throws is not logged as a warning.
            parameterValues.Append($"Galmeria.ModelsRepository.Connection.IRepositoryConnectionDataAccess access = {access} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, parameterValues.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.Initialize(access);
                stopwatch.Stop();
                
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);

            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace; the stopwatch result is not logged
                // on failure.
                throw;
            }
        }
    }
}
