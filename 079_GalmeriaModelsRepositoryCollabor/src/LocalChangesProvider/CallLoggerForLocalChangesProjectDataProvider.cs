/*
 * Wraps one object that implements IDisposable, IProjectDataProvider and
 * ILocalChangesProjectDataProvider, and forwards every member to it while logging the call. Each
 * member follows the same sequence: build an argument string, log it at debug level, start a
 * stopwatch, call the wrapped object, then log the elapsed milliseconds and, for getters, the
 * return value. If the wrapped call throws, the exception is logged as a warning and rethrown
 * unchanged, so callers see the same behavior as without the wrapper. The three typed fields all
 * point to the same instance; only the interface used to reach the member differs.
 */
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Collaboration.VCS;
using System.Text;
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForLocalChangesProjectDataProvider : IDisposable, IProjectDataProvider, ILocalChangesProjectDataProvider
    {
        /// <summary>
        /// The same wrapped object viewed through each of its three interfaces; each forwarded
        /// member uses the field whose interface declares it.
        /// </summary>
        private readonly IDisposable __item0;
        private readonly ILocalChangesProjectDataProvider __item1;
        private readonly IProjectDataProvider __item2;
        private readonly ILogger _logger;

        /// <summary>
        /// The casts run eagerly, so an object missing any of the three interfaces fails here with
        /// InvalidCastException instead of on first use.
        /// </summary>
        internal CallLoggerForLocalChangesProjectDataProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IDisposable)__value;
            __item1 = (ILocalChangesProjectDataProvider)__value;
            __item2 = (IProjectDataProvider)__value;
        }

        public void Dispose()
        {
            // The logged name refers to LocalChangesProjectDataProvider, not this class, so log
            // lines are keyed by the wrapped implementation's member names.
            const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProjectDataProvider.Dispose";
            // Left empty because Dispose takes no arguments; the empty string still fills the
            // Arguments placeholder.
            var argments = new StringBuilder();
                    _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                
                    // Only the wrapped object is disposed; the logger is left untouched.
                    __item0.Dispose();
            
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                } catch (Exception ex)
                    {
                        // On failure the stopwatch is never stopped and no elapsed time is logged;
                        // the warning carries the exception object, and the bare throw keeps its
                        // original stack trace.
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                        throw;
                    }
        }

        public void AddChanges(IReadOnlyCollection<TransactionId> transactionIds)
        {
            const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProjectDataProvider.AddChanges";
            var argments = new StringBuilder();
                 // The collection is interpolated with its own ToString, so how much of its
                 // content reaches the log depends on the concrete collection type.
                 argments.Append($"System.Collections.Generic.IReadOnlyCollection<Galmeria.Collaboration.VCS.TransactionId> transactionIds = {transactionIds} ");  
                 _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                
                    __item1.AddChanges(transactionIds);
            
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                } catch (Exception ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                        throw;
                    }
        }

        public void Rollback(int rolledBackTransactionIdsCount)
        {
            const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProjectDataProvider.Rollback";
            var argments = new StringBuilder();
                 argments.Append($"int rolledBackTransactionIdsCount = {rolledBackTransactionIdsCount} ");  
                 _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                
                    // Forwarded through the ILocalChangesProjectDataProvider view, as are
                    // AddChanges, Version and LocalChanges; OpenExistingData and
                    // InitializeBlankData go through the IProjectDataProvider view.
                    __item1.Rollback(rolledBackTransactionIdsCount);
            
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                } catch (Exception ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                        throw;
                    }
        }

        public void OpenExistingData()
        {
            const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProjectDataProvider.OpenExistingData";
            var argments = new StringBuilder();
                    _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                
                    __item2.OpenExistingData();
            
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                } catch (Exception ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                        throw;
                    }
        }

        public void InitializeBlankData()
        {
            const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProjectDataProvider.InitializeBlankData";
            var argments = new StringBuilder();
                    _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                
                    __item2.InitializeBlankData();
            
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                } catch (Exception ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                        throw;
                    }
        }

        /// <summary>
        /// Getters get the same logging as methods, with the return value added to the completion
        /// line.
        /// </summary>
        public int Version
        {
            get
            {
                const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProjectDataProvider.get_Version";
                var argments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try {
                    // Version is read once and the same value is both logged and returned, so
                    // logging does not add a second read.
                    var returnValue = __item1.Version;
                    stopwatch.Stop();
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                } catch (Exception ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                        throw;
                    }
            }
        }

        public ReadOnlyList<TransactionId> LocalChanges
        {
            get
            {
                const string methodName = @"Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.LocalChangesProjectDataProvider.get_LocalChanges";
                var argments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try {
                    var returnValue = __item1.LocalChanges;
                    stopwatch.Stop();
                        // A fixed text is logged in place of the list, so the log never shows the
                        // local changes themselves, only that the getter returned and how long it
                        // took.
                        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, "RefLike type without ToString() method", stopwatch.ElapsedMilliseconds);
                    return returnValue;
                } catch (Exception ex)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                        throw;
                    }
            }
        }
    }
}
