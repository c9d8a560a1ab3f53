/*
 * Runs subscriber work under a cancellation token, either as an async function or as a synchronous
 * action that receives a context.
 */
using System;
using System.Threading;
using System.Threading.Tasks;


namespace Galmeria.EventBroker;


public interface IConcurrentRaiseExecutorStrategy
{
    Task InvokeAsync( Func<Task> func, CancellationToken cancellationToken );
    
    void Invoke<TContext>( Action<TContext, CancellationToken> func, TContext context, CancellationToken token );
}
