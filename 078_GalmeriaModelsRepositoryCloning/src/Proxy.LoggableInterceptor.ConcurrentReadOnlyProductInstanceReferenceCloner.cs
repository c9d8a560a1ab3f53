/*
 * Puts a logging wrapper around a product instance reference cloner. The constructor casts the
 * supplied object to the untyped and the product-instance-typed cloner interfaces and keeps both.
 * Each CloneObject call logs its four arguments at debug level and forwards to the untyped cloner
 * under a stopwatch. It then logs the returned object and elapsed milliseconds, or logs a warning
 * and rethrows if the call fails.
 */
using Galmeria.Cloning.Data;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Products;
using Guard;
using Galmeria.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Galmeria.ModelsRepository.Cloning
{
	[InterceptorProxyClass]
	[DebuggerStepThrough]
	public sealed class CallLoggerForConcurrentReadOnlyProductInstanceReferenceCloner : IConcurrentDataPropertyReferenceCloner<IReadOnlyProductInstance>
	{
		internal CallLoggerForConcurrentReadOnlyProductInstanceReferenceCloner(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			// The casts happen immediately, so an object missing either interface throws
			// InvalidCastException in the constructor instead of later.
			__item0 = (IConcurrentDataPropertyReferenceCloner)__value;
			__item1 = (IConcurrentDataPropertyReferenceCloner<Galmeria.ModelsRepository.Products.IReadOnlyProductInstance>)__value;
		}

		public IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject, ICloningSession cloningSession, CloningParameters cloningParameters)
		{
			const string __methodName = "Galmeria.ModelsRepository.Cloning.ConcurrentReadOnlyProductInstanceReferenceCloner.CloneObject";
			var __sb = new StringBuilder();
			__sb.Append($"Galmeria.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationOwner = {destinationOwner} ");
			__sb.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
			__sb.Append($"Galmeria.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
			__sb.Append($"Galmeria.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
			// The argument text is assembled before logging regardless of the logger's level, each
			// value rendered by its ToString.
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
				// Rethrowing with a bare throw preserves the stack trace; a failed call logs no
				// duration, since the stopwatch is stopped only after a successful return.
				throw;
			}
		}

		private readonly ILogger _logger;
		private readonly IConcurrentDataPropertyReferenceCloner __item0;
		private readonly IConcurrentDataPropertyReferenceCloner<Galmeria.ModelsRepository.Products.IReadOnlyProductInstance> __item1;
	}
}
