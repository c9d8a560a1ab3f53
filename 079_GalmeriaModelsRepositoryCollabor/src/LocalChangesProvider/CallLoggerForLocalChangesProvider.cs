/*
 * Wraps an object implementing both IEditableLocalChangesProvider and ILocalChangesProvider and
 * forwards each member to it with logging around the call. A call is logged with its arguments at
 * debug level, timed with a stopwatch, and logged again with the return value and elapsed
 * milliseconds; an exception is logged as a warning and rethrown with its stack trace intact. Both
 * interface fields hold the same instance.
 */
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Collaboration.VCS;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForLocalChangesProvider : IEditableLocalChangesProvider, ILocalChangesProvider
    {
        private readonly IEditableLocalChangesProvider __item0;
        private readonly ILocalChangesProvider __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// Both casts run here, so an object lacking either interface throws InvalidCastException
        /// at construction.
        /// </summary>
        internal CallLoggerForLocalChangesProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IEditableLocalChangesProvider)__value;
            __item1 = (ILocalChangesProvider)__value;
        }

        /// <summary>
        /// The two arguments are appended one after the other into a single string, each prefixed
        /// with its declared type and name.
        /// </summary>
        public bool TryUpdateChanges(int lowestBound, IReadOnlyCollection<TransactionId> transactionIds)
        {
            const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProvider.TryUpdateChanges";
            var argments = new StringBuilder();
                  argments.Append($"int lowestBound = {lowestBound} ");
                  argments.Append($"System.Collections.Generic.IReadOnlyCollection<Galmeria.Collaboration.VCS.TransactionId> transactionIds = {transactionIds} ");  
                 _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                // The Boolean result passes through unchanged, so a false from the wrapped
                // provider reaches the caller as false, not as an exception.
                var returnValue = __item0.TryUpdateChanges(lowestBound, transactionIds);  
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            } catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
        }

        public bool TryClearChanges()
        {
            const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProvider.TryClearChanges";
            var argments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                // Reaches TryClearChanges through the editable interface, while the LocalChanges
                // getter below uses the read-only ILocalChangesProvider view.
                var returnValue = __item0.TryClearChanges();
                stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            } catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
        }

        public ReadOnlyList<TransactionId> LocalChanges
        {
            get
            {
                const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProvider.get_LocalChanges";
                var argments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try {
                    var returnValue = __item1.LocalChanges;
                    stopwatch.Stop();
                        // The list itself is not written out; a fixed placeholder text stands in
                        // for the return value.
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, "RefLike type without ToString() method", stopwatch.ElapsedMilliseconds);
                    return returnValue;
                } catch (Exception ex)
                    {
                        // Timing is not logged on this path because the stopwatch stops only after
                        // a successful read.
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                        throw;
                    }
            }
        }
    }
}
