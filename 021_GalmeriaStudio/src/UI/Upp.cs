/*
 * Adapts a dock bar to host a WPF property grid and sends object selection to it. Every bar is
 * built from one shared BarAttribute, created on first use, that names PropertyGridControl as the
 * control type. Select reaches the grid through the bar's Control. When called from a thread other
 * than the grid's, it switches onto the grid's Dispatcher. Exceptions from selection or icon setup
 * are logged or traced and not passed to the caller.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Galmeria.Controls.UI;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms;
using Galmeria.Studio.UI.Bars.Dock;
using Galmeria.Studio.Utils;
using Galmeria.Studio.WPF.PropertyGrid;

namespace Galmeria.Studio.UI
{
    /// <summary>
    /// Properties
    /// </summary>
    internal class Upp : DockBarAdapter, IUpp
	{
		private delegate void RefreshDelegate();
        private delegate void SelectDelegate(object obj);

		/// <summary>
		/// Shared by all instances; it is created on the first read of UppAttribute and reused
		/// after that.
		/// </summary>
		static private BarAttribute _UppAttribute;
		//---------------------------------------------------------------------
		public void Select(object obj)
		{
            PropertyGridView grid = PropertyGrid as PropertyGridView;
            // If the hosted control is not a PropertyGridControl, or it has no grid, the selection
            // is ignored.
            if (grid == null) return;

            // Dispatcher.Invoke blocks the calling thread until Select_ has run on the grid's
            // thread, so Select returns only after the selection was applied.
            if (!grid.Dispatcher.CheckAccess())
            {
                SelectDelegate d = new SelectDelegate(Select_);
                grid.Dispatcher.Invoke(d, new object[] { obj });
            }
            else
                Select_(obj);
		}
		//---------------------------------------------------------------------
        private void Select_(object obj)
        {
            // An exception from SelectObject is written to trace output and swallowed, so it does
            // not reach Select's caller.
            try
            {
                PropertyGridControl gridControl = Control as PropertyGridControl;
                if (gridControl != null)
                    gridControl.SelectObject(obj);
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.ToString());
            }
        }
		//---------------------------------------------------------------------
		public void Refresh()
		{
		}
		//---------------------------------------------------------------------
		private void Refresh_()
		{
		}
        //---------------------------------------------------------------------
        public IPropertyGridControl PropertyGrid
        {
            get 
            {
                PropertyGridControl gridControl = Control as PropertyGridControl;
                // Returns null when Control is absent or of another type, and Select relies on
                // this to stop early.
                return gridControl != null ? gridControl.PropertyGrid : null;
            }
        }
        //---------------------------------------------------------------------
        internal static BarAttribute UppAttribute
        {
            get
            {
                // The attribute is built only on the first read; later reads, including each Upp
                // constructor call, get the same object.
                if (_UppAttribute == null)
                {
                    _UppAttribute = new BarAttribute("Properties");
                    _UppAttribute.ControlType = typeof(PropertyGridControl);
                    _UppAttribute.Caption = "Свойства";
                    _UppAttribute.Image = Images.Properties;
                    // Reads the running Studio instance, so Studio.Instance must exist before the
                    // first Upp is built.
                    _UppAttribute.Assembly = Core.Studio.Instance.GetType().Assembly;
                    _UppAttribute.Index = 920;
                }
                return _UppAttribute;
            }
        }
        //---------------------------------------------------------------------
		public Upp() :
            base(UppAttribute)
		{
            SetupIcon(this, Attribute);
            // The grid is WPF: without WPF its class cannot load, and the bar is not made.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PropertyGridView).TypeHandle);
		}
        //---------------------------------------------------------------------
        private void SetupIcon(ICommandControl control, ControlAttribute attr)
        {
            try
            {
                // A null Image leaves the icon unchanged. A failure while fetching the image from
                // ImageCache is logged, and construction goes on.
                if (attr.Image != null)
                    control.Icon = ImageCache.GetImage(attr.Image);
            }
            catch (Exception e)
            {
                ExceptionLogger.Log(e);
            }
        }
    }
}
