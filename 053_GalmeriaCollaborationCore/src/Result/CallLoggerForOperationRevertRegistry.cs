/*
 * Wraps a revert registry and logs each call made through it. Each method logs the call and its
 * argument text at Debug level, times the target call with a Stopwatch, and then logs the return
 * and the elapsed milliseconds. Any exception is logged as a Warning and rethrown unchanged.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Guard;
using Galmeria.Common.Logging;


namespace Galmeria.Collaboration.Core.Result;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForOperationRevertRegistry : IOperationRevertRegistry
{
	private readonly IOperationRevertRegistry _target;
	private readonly ILogger                  _logger;

	internal CallLoggerForOperationRevertRegistry( IOperationRevertRegistry target, ILogger logger )
	{
		Guard.ThrowIf.Argument.IsNull( target, nameof(target) );
		Guard.ThrowIf.Argument.IsNull( logger, nameof(logger) );

		_logger = logger;
		_target = target;
	}

	#region IOperationRevertRegistry

	#region Methods

	public RevertToken RegisterNextOperation()
	{
		// The logged name is that of the wrapped registry's method, not of this proxy, so the log
		// reads as calls on the target.
		string method_name = "Galmeria.Collaboration.Core.Result.OperationRevertRegistry.RegisterNextOperation";
		
		var arguments = new StringBuilder();
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			var result = _target.RegisterNextOperation();
			timer.Stop();
			
			// The timer is stopped before this log call, so the elapsed time covers only the
			// target call.
			_logger.Debug( "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", 
			               method_name, 
			               result, 
			               timer.ElapsedMilliseconds );

			return result;
		}
		catch( Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", 
			                 method_name, 
			                 exception );

			// A bare throw keeps the original stack trace, so callers see the target's exception
			// as if the proxy were absent.
			throw;
		}
	}

	public void DeregisterLastOperation( RevertToken token )
	{
		string method_name = "Galmeria.Collaboration.Core.Result.OperationRevertRegistry.DeregisterLastOperation";
		
		var arguments = new StringBuilder();
		arguments.Append( $"Galmeria.Collaboration.Core.Result.RevertToken token = {token} " );
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			_target.DeregisterLastOperation( token );
			timer.Stop();
			
			_logger.Debug( "{MethodName} returns for {ElapsedTime} ms", 
			               method_name, 
			               timer.ElapsedMilliseconds );
		}
		catch( Exception exception )
		{
			_logger.Warning( "{MethodName} throws {@Exception}", 
			                 method_name, 
			                 exception );

			throw;
		}
	}

	#endregion

	#endregion
}
