/*
 * Wraps a repository state and logs every call made through its public and internal interfaces.
 * One target object backs both interfaces. Each method follows the same steps: log the name and
 * arguments at Debug level, time the target call with a Stopwatch, and log the result and elapsed
 * milliseconds, or log the exception as a Warning and rethrow it. Read-only calls go through the
 * public interface and modifying calls through the internal one.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.Logging;


namespace Galmeria.Collaboration.Core.State;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForRepositoryState : IRepositoryStateInternal, IRepositoryState
{
	private readonly IRepositoryState         _target;
	private readonly IRepositoryStateInternal _internalTarget;
	private readonly ILogger                  _logger;

	/// <summary>
	/// The target is taken as object and cast to both interfaces, so an object that implements only
	/// one of them makes the constructor throw an InvalidCastException; RepositoryState implements
	/// both.
	/// </summary>
	internal CallLoggerForRepositoryState( object target, ILogger logger )
	{
		Guard.ThrowIf.Argument.IsNull( target, nameof(target) );
		Guard.ThrowIf.Argument.IsNull( logger, nameof(logger) );

		_logger         = logger;
		// Both fields hold the same instance, typed once for each interface.
		_target         = (IRepositoryState)target;
		_internalTarget = (IRepositoryStateInternal)target;
	}

	#region IRepositoryState

	#region Methods

	public IEnumerable<RepositoryObjectId> GetModelRootsIds()
	{
		string method_name = "Galmeria.Collaboration.Core.State.RepositoryState.GetModelRootsIds";
		
		var arguments = new StringBuilder();
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			// For RepositoryState the returned sequence is a deferred Select, so the timed span
			// covers creating the sequence, not walking the models.
			var result = _target.GetModelRootsIds();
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

	public IModelState GetModel( ModelId modelId )
	{
		string method_name = "Galmeria.Collaboration.Core.State.RepositoryState.GetModel";
		
		var arguments = new StringBuilder();
		// GetModel and GetModifiableModel log the same argument text, so only the method name
		// tells a read from a modifying lookup in the log.
		arguments.Append( $"Galmeria.ModelsRepository.DataProvider.ModelId modelId = {modelId} " );
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			var result = _target.GetModel( modelId );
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

	/// <summary>
	/// The MaybeNullWhen attribute mirrors the interface: the model state may be null when false is
	/// returned.
	/// </summary>
	public bool TryGetModel( ModelId                                  modelId,
	                         [MaybeNullWhen( false )] out IModelState modelState )
	{
		string method_name = "Galmeria.Collaboration.Core.State.RepositoryState.TryGetModel";
		
		var arguments = new StringBuilder();
		arguments.Append( $"Galmeria.ModelsRepository.DataProvider.ModelId modelId = {modelId} " );
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			// The out value is passed straight through from the target and is not written to the
			// log; only the found flag is.
			var result = _target.TryGetModel( modelId, out modelState );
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


	#region IRepositoryStateInternal

	#region Methods

	/// <summary>
	/// Routed to the internal target, which gives access to models that can be changed.
	/// </summary>
	public IModelStateInternal GetModifiableModel( ModelId modelId )
	{
		string method_name = "Galmeria.Collaboration.Core.State.RepositoryState.GetModifiableModel";
		
		var arguments = new StringBuilder();
		arguments.Append( $"Galmeria.ModelsRepository.DataProvider.ModelId modelId = {modelId} " );
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			var result = _internalTarget.GetModifiableModel( modelId );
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

	public StateChangeRevert CreateModel( ModelId modelId )
	{
		string method_name = "Galmeria.Collaboration.Core.State.RepositoryState.CreateModel";
		
		var arguments = new StringBuilder();
		arguments.Append( $"Galmeria.ModelsRepository.DataProvider.ModelId modelId = {modelId} " );
		
		_logger.Debug( "{MethodName} is called {Arguments}", method_name, arguments.ToString() );

		Stopwatch timer     = Stopwatch.StartNew();
		try
		{
			// The result is the delegate that removes the created model again, so logging it
			// records the delegate, not the model.
			var result = _internalTarget.CreateModel( modelId );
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
