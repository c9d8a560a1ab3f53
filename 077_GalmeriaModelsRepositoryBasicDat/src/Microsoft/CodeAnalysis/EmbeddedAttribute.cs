/*
 * Declares an internal, sealed, parameterless attribute that carries no data of its own.
 */
namespace Microsoft.CodeAnalysis {

	internal sealed class EmbeddedAttribute : System.Attribute {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public EmbeddedAttribute() {
		}
	}
}
