/*
 * Creates a value from untyped objects for an isolated lifetime tag type and returns it in a
 * disposable wrapper.
 */
namespace Galmeria.Container {

	public interface IIsolatedLifetimeFactory<in TLifetimeTag, out TReturn> where TLifetimeTag : IIsolatedLifetimeTag {

		IIsolatedLifetimeWrapper<TReturn> Create(params object[] objects);

	}

	public interface IIsolatedLifetimeWrapper<out TType> : IDisposable {
		TType Value { get; }
	}

}
