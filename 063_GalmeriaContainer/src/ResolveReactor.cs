/*
 * Base for reactors of one component type that routes the untyped resolving callback to the typed
 * one.
 */
namespace Galmeria.Container {

	public abstract class ResolveReactor<TType> : IResolveReactor<TType> {

		public abstract void OnPreparing(IComponentContext context, Type componentType);

		public abstract void OnResolving(IComponentContext context, ILifetime lifetime, TType instance);

		public void OnResolving(IComponentContext context, ILifetime lifetime, object instance) {
			Guard.ThrowIf.Argument.IsNull(context);
			Guard.ThrowIf.Argument.IsNull(lifetime);
			Guard.ThrowIf.Argument.IsNull(instance);

			// The cast throws InvalidCastException if the instance is not a TType.
			OnResolving(context, lifetime, (TType)instance);
		}

	}
}
