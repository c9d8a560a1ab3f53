/*
 * A type converter with no members of its own, so it keeps all default TypeConverter behavior.
 */
namespace Galmeria.Data {
	using System.ComponentModel;
	using Galmeria.Reflection;
	using Galmeria.Studio;
	using Galmeria.Studio.Tree;
	using Galmeria.Studio.Utils;

	public class DataFieldFileReferenceConverter : TypeConverter {
	}
}
