/*
 * Keeps the model states of a repository in a dictionary keyed by model id, creating each one
 * through the injected factory. Lookups read the dictionary directly, and CreateModel returns a
 * revert that removes the model it added.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.Collaboration.Core.State;

[InstancePerRequest( typeof( IDataProviderLifetimeTag ) )]
internal sealed class RepositoryState : IRepositoryStateInternal, IRepositoryState
{
	private readonly IModelStateFactory _modelStateFactory;
	private readonly Dictionary<ModelId, ModelState> _models = new();

	public RepositoryState( IModelStateFactory modelStateFactory )
	{
		Guard.ThrowIf.Argument.IsNull( modelStateFactory, nameof(modelStateFactory) );

		_modelStateFactory = modelStateFactory;
	}

	public IEnumerable<RepositoryObjectId> GetModelRootsIds()
	{
		// Deferred: the pairs are read only when the sequence is enumerated, and adding or
		// removing a model during enumeration makes it throw.
		return _models.Select( pair => new RepositoryObjectId( pair.Key, pair.Value.GetRootObject() ) );
	}

	public IModelState GetModel( ModelId modelId )
	{
		// The indexer throws KeyNotFoundException for an unknown id; TryGetModel is the
		// non-throwing form.
		return _models[modelId];
	}

	public bool TryGetModel( ModelId                                  modelId,
	                         [MaybeNullWhen( false )] out IModelState modelState )
	{
		var found = _models.TryGetValue( modelId, out var state );
		modelState = state;
		return found;
	}

	
	public IModelStateInternal GetModifiableModel( ModelId modelId )
	{
		return _models[modelId];
	}

	
	public StateChangeRevert CreateModel( ModelId modelId )
	{
		var state = _modelStateFactory.Create( modelId );
		
		// A duplicate id throws ArgumentException here, after the factory has already created a
		// state.
		_models.Add( modelId, state );
		
		return new StateChangeRevert( () => _models.Remove( modelId ) );
	}
}
