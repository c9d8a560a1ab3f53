/*
 * Merges two lists of transactions by loading each id's transaction, flattening their operations
 * and passing both operation lists to an operations merger. The conflicts it returns are logged,
 * and the other side's operation from each conflict goes into one new transaction. That
 * transaction is added to the editable transactions provider, and its id is returned. A logging
 * proxy wraps any ITransactionsMerger: it logs the call's arguments at debug level, times the
 * inner call, logs the result and elapsed milliseconds, and logs any exception as a warning before
 * rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Galmeria.Collaboration.Core.Merging;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.ModelsRepository.DataProvider.TransactionDescriptions;
using Galmeria.Common.Logging;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.Merging;

/// <summary>
/// Merges transactions
/// </summary>
[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
internal sealed class TransactionsMerger : ITransactionsMerger
{
	private readonly IEditableTransactionsProvider _transactionsProvider;
	private readonly IOperationsMerger _operationsMerger;
	private readonly ILogger _logger;

	/// <summary>
	/// Initializes new instance of <see cref="TransactionsMerger"/> type.
	/// </summary>
	public TransactionsMerger(IEditableTransactionsProvider transactionsProvider,
							  IOperationsMerger operationsMerger,
							  ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		Guard.ThrowIf.Argument.IsNull(operationsMerger, nameof(operationsMerger));
		Guard.ThrowIf.Argument.IsNull(transactionsProvider, nameof(transactionsProvider));

		_transactionsProvider = transactionsProvider;
		_operationsMerger = operationsMerger;
		_logger = logger;
	}

	/// <inheritdoc cref="ITransactionsMerger.MergeTransactions(IReadOnlyList{TransactionId}, IReadOnlyList{TransactionId})"/>
	public TransactionId MergeTransactions(IReadOnlyList<TransactionId> localTransactions, IReadOnlyList<TransactionId> otherTransactions)
	{
		Guard.ThrowIf.Argument.IsNull(otherTransactions, nameof(otherTransactions));
		Guard.ThrowIf.Argument.IsNull(localTransactions, nameof(localTransactions));

		//Expect that each transaction has one operation only for simplify creation
		var localOperations = localTransactions.Select(_transactionsProvider.GetTransaction)
			.SelectMany(t => t.Operations)
			.ToList();
		
		// Each id is resolved through the provider, so every id in either list must name a stored
		// transaction.
		var otherOperations = otherTransactions.Select(_transactionsProvider.GetTransaction)
			.SelectMany(t => t.Operations)
			.ToList();

		// Each conflict pairs a local operation with an other-side operation; the merged result is
		// built from these pairs alone.
		var conflicts = _operationsMerger.MergeOperations(localOperations, otherOperations);
		
		// Each pair is logged as "(local - other)", joined by commas.
		_logger.Information("Merge created next conflicts: " + string.Join(", ", conflicts.Select(c => $"({c.LocalOperation} - {c.OtherOperation})")));
		// One operation per conflict: three conflicts give a transaction of three operations, each
		// one the conflict's OtherOperation, under a new id.
		var resultTransaction = new Transaction(conflicts.Select(conflict => conflict.OtherOperation),
												new TransactionId(), TransactionDescription.TransactionsMerging);
		
		// The transaction is stored before its id is returned, so callers can look it up straight
		// away.
		_transactionsProvider.AddTransaction(resultTransaction);
		return resultTransaction.Id;
	}
}

/// <summary>
/// Merges transactions
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForTransactionsMerger
	:  global::Galmeria.ModelsRepository.CollaborationDataProvider.Merging.ITransactionsMerger
{
	/// <summary>
	/// The wrapped merger that receives every call after logging.
	/// </summary>
	private readonly global::Galmeria.ModelsRepository.CollaborationDataProvider.Merging.ITransactionsMerger __item0;
	/// <summary>
	/// Logging target.
	/// </summary>
	private readonly global::Galmeria.Common.Logging.ILogger _logger;

	/// <summary>
	/// Initializes new instance of <see cref="CallLoggerForTransactionsMerger"/> type.
	/// </summary>
	internal CallLoggerForTransactionsMerger(global::Galmeria.ModelsRepository.CollaborationDataProvider.Merging.ITransactionsMerger @__value, global::Galmeria.Common.Logging.ILogger @logger)
	{
		global::Guard.ThrowIf.Argument.IsNull(@__value, "__value");
		global::Guard.ThrowIf.Argument.IsNull(@logger, "logger");

		this._logger = @logger;

		__item0 = @__value;
	}

	/// <summary>See the <see cref="Galmeria.ModelsRepository.CollaborationDataProvider.Merging.ITransactionsMerger.MergeTransactions"/> for more info.</summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public global::Galmeria.Collaboration.VCS.TransactionId MergeTransactions(global::System.Collections.Generic.IReadOnlyList<global::Galmeria.Collaboration.VCS.TransactionId> @localTransactions, global::System.Collections.Generic.IReadOnlyList<global::Galmeria.Collaboration.VCS.TransactionId> @otherTransactions)
	{
		const string methodName = "Galmeria.ModelsRepository.CollaborationDataProvider.Merging.TransactionsMerger.MergeTransactions";
		#pragma warning disable S1200
		var stringBuilder = new global::System.Text.StringBuilder();
		// Lists are formatted with string interpolation, so what gets logged depends on each list
		// type's ToString.
		stringBuilder.Append($"System.Collections.Generic.IReadOnlyList<Galmeria.Collaboration.VCS.TransactionId> localTransactions = {localTransactions} ");
		stringBuilder.Append($"System.Collections.Generic.IReadOnlyList<Galmeria.Collaboration.VCS.TransactionId> otherTransactions = {otherTransactions} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
		// Timing starts just before the inner call and stops right after it returns, so the logged
		// time covers only the merge.
		var @_logger_stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
		#pragma warning restore S1200
		try
		{
			var result = __item0.MergeTransactions(@localTransactions, @otherTransactions);
			@_logger_stopWatch.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, @_logger_stopWatch.ElapsedMilliseconds);
			return result;
		}
		catch (global::System.Exception @_logger_exc)
		{
			// The exception is logged as a warning and rethrown unchanged, so callers still see
			// the original failure.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, @_logger_exc);
			throw;
		}
	}
}
