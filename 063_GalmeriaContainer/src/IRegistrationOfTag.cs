namespace Galmeria.Container {

	/// <summary>
	/// Registration bound to the lifetime tag TLifetimeTag.
	/// </summary>
	public interface IRegistration<out TLifetimeTag> : IRegistration where TLifetimeTag : ILifetimeTag {
	}
}
