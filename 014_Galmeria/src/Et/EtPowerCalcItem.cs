using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
	/// <summary>
	/// Элемент для таблиц расчетов по котельной
	/// </summary>
	public class EtPowerCalcItem : ItemComposite
	{
		/// <summary>
		/// Видим ли
		/// </summary>
		public virtual bool IsVisible
		{
			// Always true here; subclasses may override to hide the item.
			get { return true; }
		}
	}
}
