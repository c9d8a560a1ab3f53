/*
 * Adds call logging around a repository property description reference cloner. The constructor
 * takes one object and casts it to both the untyped and the property-description-typed cloner
 * interfaces. CloneObject first logs every argument at debug level, then forwards to the untyped
 * cloner while a stopwatch runs. A successful call logs its result with the elapsed milliseconds;
 * an exception is logged as a warning and rethrown unchanged.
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
	public sealed class CallLoggerForConcurrentReadOnlyRepositoryPropertyDescriptionReferenceCloner : IConcurrentDataPropertyReferenceCloner<IReadOnlyRepositoryPropertyDescription>
	{
		internal CallLoggerForConcurrentReadOnlyRepositoryPropertyDescriptionReferenceCloner(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value);
			Guard.ThrowIf.Argument.IsNull(logger);
			_logger = logger;
			// Both casts are checked at construction, so an object that fails either cast throws
			// InvalidCastException before any call is made.
			__item0 = (IConcurrentDataPropertyReferenceCloner)__value;
			__item1 = (IConcurrentDataPropertyReferenceCloner<Galmeria.ModelsRepository.Families.IReadOnlyRepositoryPropertyDescription>)__value;
		}

		public IRepositoryObject CloneObject(IReadWriteRepositoryRootObject destinationOwner, IReadOnlyRepositoryObject sourceObject, ICloningSession cloningSession, CloningParameters cloningParameters)
		{
			const string __methodName = "Galmeria.ModelsRepository.Cloning.ConcurrentReadOnlyRepositoryPropertyDescriptionReferenceCloner.CloneObject";
			var __sb = new StringBuilder();
			__sb.Append($"Galmeria.ModelsRepository.Objects.IReadWriteRepositoryRootObject destinationOwner = {destinationOwner} ");
			__sb.Append($"Galmeria.ModelsRepository.Objects.IReadOnlyRepositoryObject sourceObject = {sourceObject} ");
			__sb.Append($"Galmeria.ModelsRepository.Cloning.ICloningSession cloningSession = {cloningSession} ");
			__sb.Append($"Galmeria.Cloning.Data.CloningParameters cloningParameters = {cloningParameters} ");
			// The four argument descriptions are concatenated through their ToString output into
			// one string ahead of the logger call, so building it costs the same whether or not
			// debug output is shown.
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
				// A bare throw passes the original exception and stack trace to the caller; the
				// failure path reports no elapsed time, because the stopwatch stops only when the
				// call returns.
				throw;
			}
		}

		private readonly ILogger _logger;
		private readonly IConcurrentDataPropertyReferenceCloner __item0;
		private readonly IConcurrentDataPropertyReferenceCloner<Galmeria.ModelsRepository.Families.IReadOnlyRepositoryPropertyDescription> __item1;
	}
}
