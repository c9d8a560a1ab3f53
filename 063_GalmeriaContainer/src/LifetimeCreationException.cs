/*
 * Combines the given inner exceptions into one exception; the array itself must not be null.
 */
namespace Galmeria.Container
{
	public sealed class LifetimeCreationException : AggregateException {
		public LifetimeCreationException(params Exception[] innerExceptions) : base(innerExceptions) {
			Guard.ThrowIf.Argument.IsNull(innerExceptions);
		}
	}
}
