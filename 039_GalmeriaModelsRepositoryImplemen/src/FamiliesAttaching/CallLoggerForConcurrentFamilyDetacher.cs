/*
 * Wraps an IConcurrentEventRouterSubscriber so that each Subscribe call is logged at debug level
 * with its argument, timed, and then forwarded to the wrapped subscriber. Any exception is logged
 * as a warning and rethrown unchanged.
 */
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Events;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Services;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Implementation.FamiliesAttaching
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentFamilyDetacher : IConcurrentEventRouterSubscriber
	{
		private readonly IConcurrentEventRouterSubscriber __item0;
		private readonly ILogger _logger;

        /// <summary>
        /// Конструктор
        /// </summary>
		internal CallLoggerForConcurrentFamilyDetacher(IConcurrentEventRouterSubscriber __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		#region Методы интерфейса IConcurrentEventRouterSubscriber

        /// <summary>
        /// Выполнить подписку на события <c>IConcurrentEventRouter</c>
        /// </summary>
        public void Subscribe(IConcurrentEventRouter eventRouter)
        {
            // The logged method name is fixed text naming the wrapped implementation's method, not
            // this proxy class.
            string __method = "Galmeria.ModelsRepository.Implementation.FamiliesAttaching.ConcurrentFamilyDetacher.Subscribe";
            System.Text.StringBuilder __argumentsToLog = new System.Text.StringBuilder();
            __argumentsToLog.Append($"Galmeria.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
            _logger.Debug("{MethodName} is called {Arguments}",
                          __method, __argumentsToLog.ToString());
            // Timing starts after the call is logged, so the elapsed time covers only the
            // forwarded call.
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew ();
			try
			{
					__item0.Subscribe(eventRouter);
				// The stopwatch stops before the return is logged, so the logging cost is not
				// counted.
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms",
				              __method,
				              __stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}",
				              __method,
				              __ex);
				// A bare throw keeps the original exception and stack trace, so callers see the
				// same failure as without the proxy.
				throw;
			}
		}
		#endregion
	}
}
