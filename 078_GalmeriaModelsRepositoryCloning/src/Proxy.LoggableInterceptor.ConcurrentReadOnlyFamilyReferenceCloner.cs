/*
 * Wraps a family reference cloner so that each CloneObject call is logged. The constructor casts
 * one object to both the untyped and the family-typed cloner interfaces. CloneObject writes its
 * arguments at debug level, times the forwarded call with a stopwatch and logs the result with the
 * elapsed milliseconds. On failure it logs a warning and rethrows.
 */
using Galmeria.Cloning.Data;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Objects;
using Guard;
using Galmeria.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Galmeria.ModelsRepository.Cloning
{
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	public sealed class CallLoggerForConcurrentReadOnlyFamilyReferenceCloner : IConcurrentDataPropertyReferenceCloner<IReadOnlyFamily>
	{
		internal CallLoggerForConcurrentReadOnlyFamilyReferenceCloner(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			// Both casts run eagerly, so an object lacking either interface throws
			// InvalidCastException at construction rather than on the first call.
			__item0 = (IConcurrentDataPropertyReferenceCloner)__value;
			__item1 = (IConcurrentDataPropertyReferenceCloner<Galmeria.ModelsRepository.Families.IReadOnlyFamily>)__value;
		}

		public IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject, ICloningSession cloningSession, CloningParameters cloningParameters)
		{
			const string __methodName = "Galmeria.ModelsRepository.Cloning.ConcurrentReadOnlyFamilyReferenceCloner.CloneObject";
			var __sb = new StringBuilder();
			__sb.Append($"Galmeria.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationOwner = {destinationOwner} ");
			__sb.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
			__sb.Append($"Galmeria.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
			__sb.Append($"Galmeria.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
			// Each argument is formatted through its ToString into one string before the logger is
			// called, so this cost is paid on every call.
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			var __sw = Stopwatch.StartNew();
			try
			{
				var __result = __item0.CloneObject(destinationOwner, sourceObject, cloningSession, cloningParameters);
				__sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
				// The bare throw keeps the original stack trace; no elapsed time is logged on this
				// path, because the stopwatch is stopped only on success.
				throw;
			}
		}

		private readonly ILogger _logger;
		private readonly IConcurrentDataPropertyReferenceCloner __item0;
		private readonly IConcurrentDataPropertyReferenceCloner<Galmeria.ModelsRepository.Families.IReadOnlyFamily> __item1;
	}
}
