/*
 * Returns a replacement of the same type for a given object.
 */
namespace Galmeria.Container {

	public interface IDecorator<T> {
		T Decorate(T @object);
	}
}
