/*
 * Wraps a model-state factory and logs each Create call. It logs the model id and method name at
 * Debug level before the call, the created state and elapsed milliseconds after it, and any
 * exception at Warning level before rethrowing it.
 */
using System.Diagnostics;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.Logging;


namespace Galmeria.Collaboration.Core.State;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForModelStateFactory : IModelStateFactory
{
	private readonly IModelStateFactory _target;
	private readonly ILogger            _logger;

	internal CallLoggerForModelStateFactory( IModelStateFactory target, ILogger logger )
	{
		Guard.ThrowIf.Argument.IsNull( target, nameof(target) );
		Guard.ThrowIf.Argument.IsNull( logger, nameof(logger) );

		_logger = logger;
		_target = target;
	}

	#region IModelStateFactory

	#region Methods

	public ModelState Create( ModelId modelId )
	{
		string method_name = "Galmeria.Collaboration.Core.State.ModelStateFactory.Create";
		
		var arguments = new StringBuilder();
		// The id is formatted through its ToString, so the log shows whatever text that type
		// produces.
		arguments.Append( $"Galmeria.ModelsRepository.DataProvider.ModelId modelId = {modelId} " );
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		// The Stopwatch is stopped right after the target returns, so logging time is not counted.
		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			var result = _target.Create( modelId );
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

	#endregion

	#endregion
}
