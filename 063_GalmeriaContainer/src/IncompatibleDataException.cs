/*
 * Base for exceptions whose constructor requires a non-null message; the class is marked as not
 * localizable.
 */
namespace Galmeria.Container {

	using System.ComponentModel;

	[Localizable(false)]
	public abstract class IncompatibleDataException : Exception {
		protected IncompatibleDataException(string message) : base(message) {
			Guard.ThrowIf.Argument.IsNull(message);
		}
	}

}
