/*
 * Wraps another ICollaborationVCSClient and logs each member it implements. Each call writes a
 * Debug entry with the method name and its arguments joined into one string, then forwards the
 * call unchanged. It then writes a Debug entry with the elapsed milliseconds, or, if the call
 * throws, a Warning or Error entry followed by a rethrow. The Get methods and the BaseUrl
 * accessors time only the synchronous call, so their timing ends as soon as the inner client hands
 * back its task. The Post methods attach a continuation to the returned task instead, so their
 * outcome and timing are logged when that task finishes.
 */
using Galmeria.CollaborationClient;
using Galmeria.Interceptors;
using Galmeria.Common.Logging;
using Guard;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Galmeria.CollaborationClient.Implementation;


#nullable disable
/// <summary>
/// DebuggerStepThrough makes a debugger step over these wrapper members, so stepping through a call
/// does not stop in the logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForCollaborationVCSClient
    : ICollaborationVCSClient
{
    /// <summary>
    /// The wrapped client: each member forwards to it with its arguments unchanged and returns its
    /// result as is, so this class adds only logging.
    /// </summary>
    private readonly Galmeria.CollaborationClient.ICollaborationVCSClient __item0;
    /// <summary>
    /// Receives every entry this wrapper writes, at Debug, Warning or Error level depending on the
    /// outcome of the call.
    /// </summary>
    private readonly ILogger _logger;

    internal CallLoggerForCollaborationVCSClient(Galmeria.CollaborationClient.ICollaborationVCSClient __value, ILogger logger)
    {
        // Both arguments are checked with Guard before either field is assigned.
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = __value;
    }

    public Task<System.Collections.Generic.IReadOnlyList<Galmeria.Collaboration.VCS.Branch>> GetBranchesAsync(string project, CancellationToken cancellationToken)
    {
        // The logged name is that of the wrapped implementation class, not this wrapper, so the
        // entries read as though the inner client wrote them.
        var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.GetBranchesAsync";
        var stringBuilder = new StringBuilder();
        // Each argument is rendered as its declared type, its name and its ToString text, followed
        // by a space, and a null project prints as nothing after the equals sign. For project
        // "alpha" the whole string reads "string project = alpha
        // System.Threading.CancellationToken cancellationToken =
        // System.Threading.CancellationToken ".
        stringBuilder.Append($"string project = {project} ");
        stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        // Started after the entry log, so the measured time leaves out building and writing the
        // argument string.
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        // The task is not awaited. The stopwatch therefore stops once the inner method returns its
        // task, and a fault the task raises later is neither caught nor logged here: only a
        // synchronous throw reaches the catch.
        var returnValue = __item0.GetBranchesAsync(project, cancellationToken);
        stopwatch.Stop();
        // The value logged here is the Task object itself, not the list it will eventually
        // produce.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
        return returnValue;
        }
        catch(Exception exception)
        {
            // The bare throw rethrows the same exception with its original stack trace, so callers
            // see exactly what the inner client threw.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }

    public Task<System.Collections.Generic.IReadOnlyList<Galmeria.Collaboration.VCS.Commit>> GetCommitsAsync(string project, CancellationToken cancellationToken)
    {
        var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.GetCommitsAsync";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string project = {project} ");
        stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        var returnValue = __item0.GetCommitsAsync(project, cancellationToken);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
        return returnValue;
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }

    public Task<System.Collections.Generic.IReadOnlyList<Galmeria.Collaboration.VCS.Transaction>> GetTransactionsAsync(string project, System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.TransactionId> transactionIds, CancellationToken cancellationToken)
    {
        var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.GetTransactionsAsync";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string project = {project} ");
        // Interpolating the sequence calls its ToString and does not enumerate it, so a lazy
        // sequence is not consumed before the inner client receives it. For standard collection
        // types, the log shows the type name rather than the ids.
        stringBuilder.Append($"System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.TransactionId> transactionIds = {transactionIds} ");
        stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        var returnValue = __item0.GetTransactionsAsync(project, transactionIds, cancellationToken);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
        return returnValue;
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }

    public Task<System.Collections.Generic.IReadOnlyList<long>> GetTransactionSizesAsync(string project, System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.TransactionId> transactionIds, CancellationToken cancellationToken)
    {
        var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.GetTransactionSizesAsync";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string project = {project} ");
        stringBuilder.Append($"System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.TransactionId> transactionIds = {transactionIds} ");
        stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        var returnValue = __item0.GetTransactionSizesAsync(project, transactionIds, cancellationToken);
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
        return returnValue;
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }

    public Task PostBranchesAsync(string project, System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.Branch> branches, CancellationToken cancellationToken)
    {
        // Declared inside each Post method and handed that call's stopwatch, so the reported time
        // runs from the call until the returned task completes, not until it is handed back.
        void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
        {
            // ExecuteSynchronously runs the logging on the thread that completes the task, and
            // runs it at once if the task has already completed when it is attached. The
            // continuation task is discarded; the caller still receives the original task, so its
            // outcome reaches the caller unchanged.
            task.ContinueWith((completedTask) =>
                {
                    stopwatch.Stop();
                    // Cancellation is checked first and logged at Debug, so a canceled post is not
                    // reported as a failure.
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                        return;
                    }
                    if (completedTask.IsFaulted)
                    {
                        // Exception is the task's AggregateException wrapping what the inner task
                        // faulted with. The fault is logged at Warning, and the caller still sees
                        // it when awaiting the task.
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception!); 
                        return;
                    }
                    // Reached only when the task ran to completion; a plain Task has no result, so
                    // only the elapsed time is logged.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    return;
                }, TaskContinuationOptions.ExecuteSynchronously);
        }
        var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.PostBranchesAsync";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string project = {project} ");
        stringBuilder.Append($"System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.Branch> branches = {branches} ");
        stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        var returnValue = __item0.PostBranchesAsync(project, branches, cancellationToken);
        // With a null task no continuation can be attached, so an Error entry is logged instead
        // and null is passed back to the caller as is.
        if (returnValue is not null)
        {
            SubscribeOnEndOfTask(returnValue, methodName, stopwatch);
        }
        else
        {
            _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
        }
        return returnValue;
        }
        catch(Exception exception)
        {
            // Catches throws from the inner call itself or from attaching the continuation, and
            // logs them at Error, whereas the Get methods and BaseUrl log synchronous throws at
            // Warning.
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }

    public Task PostCommitsAsync(string project, System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.Commit> commits, CancellationToken cancellationToken)
    {
        void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
        {
            task.ContinueWith((completedTask) =>
                {
                    stopwatch.Stop();
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                        return;
                    }
                    if (completedTask.IsFaulted)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception!); 
                        return;
                    }
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    return;
                }, TaskContinuationOptions.ExecuteSynchronously);
        }
        var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.PostCommitsAsync";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string project = {project} ");
        stringBuilder.Append($"System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.Commit> commits = {commits} ");
        stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        var returnValue = __item0.PostCommitsAsync(project, commits, cancellationToken);
        if (returnValue is not null)
        {
            SubscribeOnEndOfTask(returnValue, methodName, stopwatch);
        }
        else
        {
            _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
        }
        return returnValue;
        }
        catch(Exception exception)
        {
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }

    public Task PostTransactionsAsync(string project, System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.Transaction> transactions, CancellationToken cancellationToken)
    {
        void SubscribeOnEndOfTask(Task task, string methodName, Stopwatch stopwatch)
        {
            task.ContinueWith((completedTask) =>
                {
                    stopwatch.Stop();
                    if (completedTask.IsCanceled)
                    {
                        _logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                        return;
                    }
                    if (completedTask.IsFaulted)
                    {
                        _logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception!); 
                        return;
                    }
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                    return;
                }, TaskContinuationOptions.ExecuteSynchronously);
        }
        var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.PostTransactionsAsync";
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"string project = {project} ");
        stringBuilder.Append($"System.Collections.Generic.IEnumerable<Galmeria.Collaboration.VCS.Transaction> transactions = {transactions} ");
        stringBuilder.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        var returnValue = __item0.PostTransactionsAsync(project, transactions, cancellationToken);
        if (returnValue is not null)
        {
            SubscribeOnEndOfTask(returnValue, methodName, stopwatch);
        }
        else
        {
            _logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", methodName);
        }
        return returnValue;
        }
        catch(Exception exception)
        {
            _logger.Error("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
    }

    /// <summary>
    /// Both accessors go through the same entry, timing and exception logging as the methods.
    /// </summary>
    public string BaseUrl
    {
        get 
        {
            var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.get_BaseUrl";
        var stringBuilder = new StringBuilder();
        // The getter takes no arguments, so the argument part of this entry is an empty string.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        // The URL read from the inner client is logged in full at Debug level.
        var returnValue = __item0.BaseUrl;
        stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
        return returnValue;
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
 
        }
        set 
        {
            var methodName = "Galmeria.CollaborationClient.Implementation.CollaborationVCSClient.set_BaseUrl";
        var stringBuilder = new StringBuilder();
        // The new value is logged before it is assigned, so this entry appears even if the inner
        // setter then throws.
        stringBuilder.Append($"string value = {value} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try{
        __item0.BaseUrl = value;
        stopwatch.Stop();
        // A setter has no result, so the completion entry carries only the elapsed time.
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch(Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception); 
            throw;
        }
 
        }
    }
}
#nullable restore
