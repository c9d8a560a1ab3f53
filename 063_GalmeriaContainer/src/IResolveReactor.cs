/*
 * Callbacks around resolving a component; the generic form adds a preparing step and a typed
 * resolving call.
 */
namespace Galmeria.Container {

	public interface IResolveReactor {
		void OnResolving(IComponentContext context, ILifetime lifetime, object instance);
	}

	public interface IResolveReactor<in TType> : IResolveReactor {
		void OnPreparing(IComponentContext context, Type componentType);
		void OnResolving(IComponentContext context, ILifetime lifetime, TType instance);
	}
}
