/*
 * Exposes a Revit element's generic-model parameters: keynote, manufacturer, comments, URL,
 * description and cost. Each property reads the matching built-in parameter when it is accessed.
 * The generic-model factory creates these wrappers.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Types.Common;
using Galmeria.RPlatform.Realization.General;

namespace Galmeria.RPlatform.Realization.Types.Common
{
	/// <summary>
	/// Обобщенная модель элемента Revit
	/// </summary>
	internal sealed class GenericModel : RevitElement, IGenericModel
	{
		/// <summary>
		/// Создает экземпляр класса Galmeria.RPlatform.Realization.Types.Common.GenericModel
		/// </summary>
		/// <param name="element">Элемент Revit, соответствующий Galmeria.RPlatform.Realization.Types.Common.GenericModel</param>
		public GenericModel(Element element) : base(element)
		{
		}

		#region IGenericModel Members

		public string KeyMark
		{
			// Nothing is cached, so each getter returns the element's current parameter value.
			// Text parameters are read with AsString and the cost with AsDouble.
			get { return Element.get_Parameter(BuiltInParameter.KEYNOTE_PARAM).AsString(); }
		}

		public string Manufacturer
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER).AsString(); }
		}

		public string Comment
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString(); }
		}

		public string Url
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_URL).AsString(); }
		}

		public string Description
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString(); }
		}

		public double Cost
		{
			get { return Element.get_Parameter(BuiltInParameter.ALL_MODEL_COST).AsDouble(); }
		}

		#endregion
	}
}
