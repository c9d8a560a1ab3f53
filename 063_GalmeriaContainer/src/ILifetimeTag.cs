namespace Galmeria.Container {

	/// <summary>
	/// Marker of a lifetime kind; registrations name the lifetime they belong to by such a type.
	/// </summary>
	public interface ILifetimeTag {
	}

	/// <summary>
	/// A lifetime opened by its tag type (ILifetime.CreateLifetime&lt;TLifetimeTag&gt;).
	/// </summary>
	public interface INamedLifetimeTag : ILifetimeTag {
	}

	/// <summary>
	/// A lifetime opened apart from the others through IIsolatedLifetimeFactory.
	/// </summary>
	public interface IIsolatedLifetimeTag : ILifetimeTag {
	}

	/// <summary>
	/// Marks a service interface with the lifetime its implementations belong to.
	/// </summary>
	public interface IService<out TLifetimeTag> where TLifetimeTag : ILifetimeTag {
	}
}
