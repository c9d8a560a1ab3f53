/*
 * Decides whether a wrapped element is in the generic-model category and, if it is, wraps its
 * Revit element as a generic model.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Types.Common;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Types.Common
{
	/// <summary>
	/// Фабрика обобщенных моделей элементов Revit
	/// </summary>
	internal sealed class GenericModelFactory : IGenericModelFactory
	{
		#region IGenericModelFactory Members

		public bool IsSuitable(IRevitElement revitElement)
		{
			// Expects a RevitElement instance; the cast throws for any other implementation of the
			// interface.
			return ((RevitElement)revitElement).CategoryId.ToBuildInCategory() == BuiltInCategory.OST_GenericModel;
		}

		public IGenericModel Create(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, "revitElement");
			return new GenericModel(((RevitElement)revitElement).Element);
		}

		#endregion
	}
}
