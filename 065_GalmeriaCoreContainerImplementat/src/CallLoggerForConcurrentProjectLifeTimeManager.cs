/*
 * Wraps another IConcurrentProjectLifeTimeManager and logs every call made through it. Each method
 * logs a fixed method name and its arguments, starts a stopwatch and forwards the call to the
 * wrapped instance. A returned task gets a continuation that logs either cancellation or success
 * with the elapsed milliseconds, or a warning with the fault. The task itself is returned
 * unchanged, so callers do not wait on the logging. An exception thrown during the call itself is
 * logged as an error and rethrown.
 */
using System;
using System.Diagnostics;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using Galmeria.Container;

namespace Galmeria.Core.Container.Implementation
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	sealed class CallLoggerForConcurrentProjectLifeTimeManager : IConcurrentProjectLifeTimeManager
	{
		/// <summary>
		/// The wrapped implementation that receives every forwarded call; the constructor guard
		/// keeps it from being null.
		/// </summary>
		private readonly IConcurrentProjectLifeTimeManager __item0;
		private readonly ILogger _logger;
		internal CallLoggerForConcurrentProjectLifeTimeManager(IConcurrentProjectLifeTimeManager __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");
			this._logger = logger;
			this.__item0 = __value;
		}
		public System.Threading.Tasks.Task BeginLifeTimeAsync(IProjectConfiguration projectConfiguration)
		{
			// Attaches a logging continuation without replacing the caller's task.
			// ExecuteSynchronously runs it on the thread that completes the task, so no extra
			// scheduling sits between completion and stopping the stopwatch.
			void SubscribeOnEndOfTask(System.Threading.Tasks.Task task, string methodName, System.Diagnostics.Stopwatch stopwatch)
			{
				task.ContinueWith(((completedTask) =>
				{
					stopwatch.Stop();
					if (completedTask.IsCanceled)
					{
						this._logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
						return;
					}
					// Cancellation is checked first. A faulted task logs its AggregateException at
					// Warning level, without the elapsed time.
					if (completedTask.IsFaulted)
					{
						this._logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
						return;
					}
					this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}), System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
			}
			// A fixed text naming the implementation class, not taken from the wrapped instance's
			// runtime type.
			var __methodName = "Galmeria.Core.Container.Implementation.ConcurrentProjectLifeTimeManager.BeginLifeTimeAsync";
			var __NcStrBld_var0 = new System.Text.StringBuilder();
			__NcStrBld_var0.Append($"Galmeria.Core.Container.ProjectScope.IProjectConfiguration projectConfiguration = {projectConfiguration} ");
			this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __NcStrBld_var0.ToString());
			// Started before the forwarding call, so the logged time covers both the synchronous
			// part of the call and the wait for the task.
			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.BeginLifeTimeAsync(projectConfiguration);
				if (__result != null)
				{
					SubscribeOnEndOfTask(__result, __methodName, __stopwatch);
				}
				else
				{
					// A null task is still returned to the caller after this log entry; no
					// continuation is attached, so no completion time is logged.
					this._logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", __methodName);
				}
				return __result;
			}
			catch (System.Exception exception)
			{
				this._logger.Error("{MethodName} throws {@Exception}", __methodName, exception);
				// Rethrows with the original stack trace; the stopwatch is left running and its
				// time is never logged.
				throw;
			}
		}
		public System.Threading.Tasks.Task EndLifeTimeAsync()
		{
			void SubscribeOnEndOfTask(System.Threading.Tasks.Task task, string methodName, System.Diagnostics.Stopwatch stopwatch)
			{
				task.ContinueWith(((completedTask) =>
				{
					stopwatch.Stop();
					if (completedTask.IsCanceled)
					{
						this._logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
						return;
					}
					if (completedTask.IsFaulted)
					{
						this._logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
						return;
					}
					this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}), System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
			}
			var __methodName = "Galmeria.Core.Container.Implementation.ConcurrentProjectLifeTimeManager.EndLifeTimeAsync";
			// This method has no parameters, so nothing is appended before the call is logged.
			var __NcStrBld_var0 = new System.Text.StringBuilder();
			this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __NcStrBld_var0.ToString());
			var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var __result = this.__item0.EndLifeTimeAsync();
				if (__result != null)
				{
					SubscribeOnEndOfTask(__result, __methodName, __stopwatch);
				}
				else
				{
					this._logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", __methodName);
				}
				return __result;
			}
			catch (System.Exception exception)
			{
				this._logger.Error("{MethodName} throws {@Exception}", __methodName, exception);
				throw;
			}
		}
	}
}
