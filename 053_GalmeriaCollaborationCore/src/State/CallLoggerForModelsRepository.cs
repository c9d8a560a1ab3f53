/*
 * Wraps a models repository and logs both of its members: ApplyOperation and the RepositoryState
 * getter. Each call is logged at Debug level with its method name and arguments, timed around the
 * target call only, and logged again with the result and elapsed milliseconds. On failure it is
 * logged as a Warning and rethrown.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Collaboration.Core.Operations;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Interceptors;
using Guard;
using Galmeria.Common.Logging;


namespace Galmeria.Collaboration.Core.State;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForModelsRepository : IModelsRepository
{
	private readonly IModelsRepository _target;
	private readonly ILogger           _logger;

	internal CallLoggerForModelsRepository( IModelsRepository target, ILogger logger )
	{
		Guard.ThrowIf.Argument.IsNull( target, nameof(target) );
		Guard.ThrowIf.Argument.IsNull( logger, nameof(logger) );

		_logger = logger;
		_target = target;
	}

	#region IModelsRepository

	#region Methods

	public OperationResult ApplyOperation( Operation operation )
	{
		string method_name = "Galmeria.Collaboration.Core.State.ModelsRepository.ApplyOperation";
		
		var arguments = new StringBuilder();
		// The operation is formatted through its ToString; for the operations shown, that yields
		// the type name and the field or collection ids involved.
		arguments.Append( $"Galmeria.Collaboration.Core.Operations.Operation operation = {operation} " );
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			var result = _target.ApplyOperation( operation );
			timer.Stop();
			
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

			// The rethrow leaves the exception unchanged for the caller; logging is the only
			// addition.
			throw;
		}
	}

	#endregion

	#region Properties

	public IRepositoryState RepositoryState
	{
		get
		{
			// The getter is logged under the name get_RepositoryState, the form C# uses for
			// property getter methods.
			string method_name = "Galmeria.Collaboration.Core.State.ModelsRepository.get_RepositoryState";
		
			var arguments = new StringBuilder();

			_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

			Stopwatch timer     = Stopwatch.StartNew();
			try
			{
				var result = _target.RepositoryState;
				timer.Stop();
			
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

				throw;
			}
		}
	}

	#endregion

	#endregion
}
