/*
 * Refresh synchronously invokes an empty delegate at Render priority, so it returns only after
 * earlier-queued Render-or-higher dispatcher work has run.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Galmeria.Studio.WPF.TreeControl
{
    public static class ExtensionMethods
    {
        private static readonly Action EmptyDelegate = delegate() { };
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }        
    }
}
