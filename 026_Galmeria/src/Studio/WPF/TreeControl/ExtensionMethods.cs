using System;
using System.Windows;
using System.Windows.Threading;

namespace Galmeria.Studio.WPF.TreeControl
{
	public static class ExtensionMethods
	{
		private static readonly Action EmptyDelegate = delegate()
		{
		};

		/// <summary>
		///     Этот метод производит принудительное обновление формы. 
		///     Любой элемент может вызвать его, т.к. расширяет 
		///     класс UIElement
		/// </summary>
		/// <param name="uiElement">
		///     Любой объект, производный от UIElement
		/// </param>
		public static void Refresh(this UIElement uiElement)
		{
			// Invoke blocks until the dispatcher has run the empty delegate at Render priority, so
			// queued layout and rendering work finishes first.
			uiElement.Dispatcher.Invoke(
				DispatcherPriority.Render,
				EmptyDelegate);
		}
	}
}
