/*
 * Wraps another IOperationsMerger and logs each MergeOperations call. The arguments are logged at
 * Debug before the call is passed on. On success, the result and elapsed milliseconds are logged
 * at Debug; on failure, the exception is logged at Warning. The wrapped merger does all the
 * merging.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Collaboration.Core.Operations;
using Guard;
using Galmeria.Common.Logging;
using Galmeria.Interceptors;

namespace Galmeria.Collaboration.Core.Merging;
#pragma warning disable 1591
#pragma warning disable 1573

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForOperationsMerger : IOperationsMerger
{
	private readonly IOperationsMerger _decorated;
	private readonly ILogger _logger;

	internal CallLoggerForOperationsMerger(IOperationsMerger decorated, ILogger logger)
	{
		// Both checks run before any field is set, so an instance never holds a null collaborator.
		decorated.ThrowIf().IsNull();
		logger.ThrowIf().IsNull();
		_logger = logger;
		_decorated = decorated;
	}

	public IReadOnlyList<MergeConflict> MergeOperations(
		IReadOnlyCollection<Operation> localOperations,
		IReadOnlyCollection<Operation> otherOperations)
	{
		const string methodName = "Galmeria.Collaboration.Core.Merging.OperationsMerger.MergeOperations";
		var sb = new StringBuilder();
		// Each collection is interpolated through its ToString, so its items appear only if that
		// type's ToString lists them.
		sb.Append($"System.Collections.Generic.IReadOnlyCollection<Galmeria.Collaboration.Core.Operations.Operation> localOperations = {localOperations} ");
		sb.Append($"System.Collections.Generic.IReadOnlyCollection<Galmeria.Collaboration.Core.Operations.Operation> otherOperations = {otherOperations} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
		var stopWatch = Stopwatch.StartNew();
		try
		{
			var returnValue = _decorated.MergeOperations(localOperations, otherOperations);

			stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
			return returnValue;
		}
		catch (Exception e)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, e);
			// A bare throw rethrows the same exception with its stack trace. No elapsed time is
			// logged on this path.
			throw;
		}
	}
}
