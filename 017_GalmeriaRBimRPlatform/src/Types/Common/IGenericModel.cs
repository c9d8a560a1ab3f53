/*
 * Typed element exposing key mark, manufacturer, comment, URL and description as strings, plus a
 * numeric cost.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Types.Common
{
	public interface IGenericModel : ITypedRevitElement
	{
		string KeyMark { get; }
		string Manufacturer { get; }
		string Comment { get; }
		string Url { get; }
		string Description { get; }
		double Cost { get; }
	}
}
