using Autodesk.Revit.DB;

using Galmeria.RBim.RPlatform.Types.Common;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.Types.Common
{
	/// <summary>
	/// Обобщенная модель
	/// </summary>
	internal sealed class GenericModel : RevitElement, IGenericModel
	{
		/// <summary>
		/// Properties read model parameters. A missing parameter makes the getters throw rather
		/// than return null.
		/// </summary>
		public GenericModel(Element element) : base(element)
		{
		}

		/// <summary>
		/// Ключевая марка
		/// </summary>
		public string KeyMark => Element.get_Parameter(BuiltInParameter.ALL_MODEL_KEYNOTE).AsString();

		/// <summary>
		/// Изготовитель
		/// </summary>
		public string Manufacturer => Element.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER).AsString();

		/// <summary>
		/// Комментарии
		/// </summary>
		public string Comment => Element.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS).AsString();

		/// <summary>
		/// URL
		/// </summary>
		public string Url => Element.get_Parameter(BuiltInParameter.ALL_MODEL_URL).AsString();

		/// <summary>
		/// Обозначение
		/// </summary>
		public string Description => Element.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION).AsString();

		/// <summary>
		/// Стоимость
		/// </summary>
		public double Cost => Element.get_Parameter(BuiltInParameter.ALL_MODEL_COST).AsDouble();
	}

	/// <summary>
	/// Фабрика обобщенных моделей
	/// </summary>
	internal sealed class GenericModelFactory : IGenericModelFactory
	{
		/// <summary>
		/// Подходит ли данный элемент модели данному типу элемента
		/// </summary>
		/// <param name="revitElement">Элемент Revit</param>
		/// <returns>Результат проверки</returns>
		public bool IsSuitable(IRevitElement revitElement) => ((RevitElement)revitElement).CategoryId.ToBuildInCategory() == BuiltInCategory.OST_GenericModel;

		/// <summary>
		/// Создать необходимый объект по ссылке на Revit элемент
		/// </summary>
		/// <param name="revitElement">Элемент Revit</param>
		/// <returns>Обобщенная модель</returns>
		public IGenericModel Create(IRevitElement revitElement)
		{
			Guard.ThrowIf.Argument.IsNull(revitElement, nameof(revitElement));

			return new GenericModel(((RevitElement)revitElement).Element);
		}
	}
}
