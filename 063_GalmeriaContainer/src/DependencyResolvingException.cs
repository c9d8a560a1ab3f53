/*
 * Exception that holds a required inner exception; its own message is always empty.
 */
namespace Galmeria.Container {

	public sealed class DependencyResolvingException : Exception {
		public DependencyResolvingException(Exception innerException) : base(string.Empty, innerException) {
			Guard.ThrowIf.Argument.IsNull(innerException);
		}
	}
}
