/*
 * Wraps an IConcurrentSingleAttachingFamilyPendingChangesStorageFactory so that each call to
 * create an attach or detach processing context is logged, timed and then passed to the wrapped
 * factory with the same type argument. Both methods follow the same sequence: log the method name
 * and the product instance id at debug level, start a stopwatch, call the inner factory, stop the
 * stopwatch, then log the result and elapsed milliseconds. When the inner call throws, the
 * exception is logged as a warning and rethrown, and nothing is returned. The proxy keeps no state
 * besides the wrapped factory and the logger, which the constructor requires to be non-null.
 */
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.FamiliesAttaching;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.Implementation.FamiliesAttaching
{
	[System.Diagnostics.DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentSingleAttachingFamilyPendingChangesStorageFactory : IConcurrentSingleAttachingFamilyPendingChangesStorageFactory
	{
		private readonly IConcurrentSingleAttachingFamilyPendingChangesStorageFactory __item0;
		private readonly ILogger _logger;

        /// <summary>
        /// Конструктор
        /// </summary>
		internal CallLoggerForConcurrentSingleAttachingFamilyPendingChangesStorageFactory(IConcurrentSingleAttachingFamilyPendingChangesStorageFactory __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		#region Методы интерфейса IConcurrentSingleAttachingFamilyPendingChangesStorageFactory
		/// <summary>
		/// Создать контекст для присоединения семейства
		/// </summary>
		public IAttachFamilyProcessingContext<TFamily> CreateAttachFamilyProcessing<TFamily>(ProductInstanceId productInstanceId)
			where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
		{
            // The logged name is fixed text naming the wrapped implementation's method, so logs
            // read as if the inner factory were called directly.
            string __method = "Galmeria.ModelsRepository.Implementation.FamiliesAttaching.ConcurrentSingleAttachingFamilyPendingChangesStorageFactory.CreateAttachFamilyProcessing";
            System.Text.StringBuilder __argumentsToLog = new System.Text.StringBuilder();
            // The id is formatted with its own ToString inside the interpolated string, so the log
            // shows whatever text that produces.
            __argumentsToLog.Append($"Galmeria.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}",
                          __method, __argumentsToLog.ToString());
            // The stopwatch starts only after the call log, so the reported time excludes argument
            // formatting and logging.
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew ();
			try
			{
					// The TFamily type argument is passed through unchanged, so the returned
					// context is typed exactly as if the inner factory were called directly.
					Galmeria.ModelsRepository.FamiliesAttaching.IAttachFamilyProcessingContext<TFamily> __result = __item0.CreateAttachFamilyProcessing<TFamily>(productInstanceId);
				__stopwatch.Stop();
				// The returned context is passed to the logger as a template value, and the
				// elapsed time is whole milliseconds, so very fast calls log 0.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				              __method,
				              __result,
				              __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}",
				              __method,
				              __ex);
				// A bare throw rethrows the same exception object, so callers can still catch
				// specific exception types.
				throw;
			}
		}
		/// <summary>
		/// Создать контекст для отсоединения семейства
		/// </summary>
		public IDetachFamilyProcessingContext<TFamily> CreateDetachFamilyProcessing<TFamily>(ProductInstanceId productInstanceId)
			where TFamily : class, ISingleFamilyFacade, IPredefinedFamilyFacade
		{
            // Same pattern as the attach method; only the logged name and the forwarded call
            // differ.
            string __method = "Galmeria.ModelsRepository.Implementation.FamiliesAttaching.ConcurrentSingleAttachingFamilyPendingChangesStorageFactory.CreateDetachFamilyProcessing";
            System.Text.StringBuilder __argumentsToLog = new System.Text.StringBuilder();
            __argumentsToLog.Append($"Galmeria.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}",
                          __method, __argumentsToLog.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew ();
			try
			{
					// Whatever the inner factory returns, null included, is logged and returned as
					// is.
					Galmeria.ModelsRepository.FamiliesAttaching.IDetachFamilyProcessingContext<TFamily> __result = __item0.CreateDetachFamilyProcessing<TFamily>(productInstanceId);
				__stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
				              __method,
				              __result,
				              __stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (System.Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}",
				              __method,
				              __ex);
				// The warning is written before the rethrow, so every failure appears in the log
				// once at this layer.
				throw;
			}
		}
		#endregion
	}
}
