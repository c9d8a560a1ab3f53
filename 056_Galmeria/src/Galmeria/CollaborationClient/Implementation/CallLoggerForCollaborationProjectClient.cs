/*
 * Wraps an ICollaborationProjectClient so that every call is logged around the wrapped one. Each
 * method first logs its arguments at debug level, starts a stopwatch and forwards to the wrapped
 * client. It then attaches a continuation that logs the finished task as canceled (debug), faulted
 * (warning) or successful (debug), with the elapsed time. A synchronous exception from the wrapped
 * call is logged as an error and rethrown. A null task is logged as an error and handed back
 * unchanged. The logged method name points at CollaborationProjectClient, not at this wrapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Galmeria.CollaborationClient;
using Galmeria.Interceptors;
using Guard;
using Galmeria.Common.Logging;

namespace Galmeria.CollaborationClient.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForCollaborationProjectClient : ICollaborationProjectClient
    {
        /// <summary>
        /// The wrapped client that receives every call unchanged.
        /// </summary>
        private readonly ICollaborationProjectClient __item0;
        private readonly ILogger _logger;
        internal CallLoggerForCollaborationProjectClient(ICollaborationProjectClient __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        public Task<IReadOnlyList<global::System.String>> GetProjectsAsync(global::System.String serverUrl, global::System.Threading.CancellationToken cancellationToken)
        {
            void SubscribeOnEndOfTask(Task<IReadOnlyList<global::System.String>> task, string methodName, System.Diagnostics.Stopwatch stopwatch)
            {
                // The continuation's own task is discarded, so the caller awaits the original
                // task. The caller may resume before or after this logging has run.
                // ExecuteSynchronously lets the continuation run on the thread that completes the
                // task, when the runtime allows it.
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    if (completedTask.IsCanceled) { _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds); return; }
                    // completedTask.Exception is an AggregateException that wraps the real error.
                    if (completedTask.IsFaulted) { _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception); return; }
                    // Result is read only after the canceled and faulted cases have returned, so
                    // it cannot throw here.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, completedTask.Result, stopwatch.ElapsedMilliseconds);
                    return;
                }, TaskContinuationOptions.ExecuteSynchronously);
            }

            string __methodName = "Galmeria.CollaborationClient.Implementation.CollaborationProjectClient.GetProjectsAsync";
            var __stringBuilder = new StringBuilder();
            // A CancellationToken does not override ToString, so only its type name ends up in the
            // log, not whether it was canceled.
            __stringBuilder.Append($"string serverUrl = {serverUrl} ");
            __stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
            // The timer starts after the argument log, so it measures the wrapped call and its
            // task only.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.GetProjectsAsync(serverUrl, cancellationToken);
                if (result != null)
                {
                    SubscribeOnEndOfTask(result, __methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", __methodName);
                }

                // The original task is returned, so callers see the same result, cancellation and
                // exceptions as without the wrapper.
                return result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Error("{MethodName} throws {@Exception}", __methodName, __ex);
                // The bare throw keeps the original stack trace.
                throw;
            }
        }

        public Task CreateProjectAsync(global::System.String serverUrl, global::System.String projectName, global::System.Threading.CancellationToken cancellationToken)
        {
            void SubscribeOnEndOfTask(Task task, string methodName, System.Diagnostics.Stopwatch stopwatch)
            {
                task.ContinueWith(completedTask =>
                {
                    stopwatch.Stop();
                    if (completedTask.IsCanceled) { _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds); return; }
                    if (completedTask.IsFaulted) { _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception); return; }
                    // Same as GetProjectsAsync, but a plain Task has no result to log.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    return;
                }, TaskContinuationOptions.ExecuteSynchronously);
            }

            string __methodName = "Galmeria.CollaborationClient.Implementation.CollaborationProjectClient.CreateProjectAsync";
            var __stringBuilder = new StringBuilder();
            __stringBuilder.Append($"string serverUrl = {serverUrl} ");
            __stringBuilder.Append($"string projectName = {projectName} ");
            __stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __stringBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.CreateProjectAsync(serverUrl, projectName, cancellationToken);
                if (result != null)
                {
                    SubscribeOnEndOfTask(result, __methodName, stopwatch);
                }
                else
                {
                    _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", __methodName);
                }

                return result;
            }
            catch (global::System.Exception __ex)
            {
                _logger.Error("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}
