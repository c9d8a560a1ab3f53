/*
 * Wraps another provider and passes each read of FamilyFacadeCreators through to it. Each read is
 * logged at debug level twice: once on entry and once with the result and the elapsed
 * milliseconds. If the wrapped getter throws, the exception is logged as a warning and rethrown.
 * The wrapped provider and the logger must both be non-null when the wrapper is built, and neither
 * is replaced afterwards.
 */
using System;
using System.Diagnostics;
using System.Text;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Common.StringFormatUtils;
using Galmeria.Common.Logging;
using Guard;
using Galmeria.Interceptors;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	internal sealed class CallLoggerForConcurrentFamilyFacadeCreatorsProvider : IConcurrentFamilyFacadeCreatorsProvider
	{
		private readonly IConcurrentFamilyFacadeCreatorsProvider __item0;
		private readonly ILogger _logger;
		internal CallLoggerForConcurrentFamilyFacadeCreatorsProvider(IConcurrentFamilyFacadeCreatorsProvider __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");
			this._logger = logger;
			__item0 = __value;
		}

		public ConstantDictionary<FamilyFacadeId, IFamilyFacadeCreator<IFamilyFacadeBase>> FamilyFacadeCreators
		{
			get
			{
				var __caller = "Galmeria.ModelsRepository.Implementation.FamilyFacades.ConcurrentFamilyFacadeCreatorsProvider.get_FamilyFacadeCreators";
				var __arguments = new StringBuilder();
				_logger.Debug(@"{MethodName} is called {Arguments}", __caller, __arguments.ToString());
				// The stopwatch starts after the entry log, so the logged time covers only the
				// wrapped getter.
				var __stopwatch = Stopwatch.StartNew();
				try
				{
					var __result = __item0.FamilyFacadeCreators;
					__stopwatch.Stop();
					_logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __caller, __result, __stopwatch.ElapsedMilliseconds);
					return __result;
				}
				catch(Exception ex)
				{
					_logger.Warning(@"{MethodName} throws {@Exception}", __caller, ex);
					// A bare rethrow keeps the original exception and its stack trace for the
					// caller.
					throw;
				}
			}
		}
	}
}
