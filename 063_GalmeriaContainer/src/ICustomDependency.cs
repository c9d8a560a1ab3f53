/*
 * Pairs an object with the type reported as its implemented interface.
 */
namespace Galmeria.Container {

	public interface ICustomDependency {
		Type ImplementedInterface { get; }
		object Instance { get; }
	}
}
