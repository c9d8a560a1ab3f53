/*
 * Designer for the TabControl type used in this namespace: it reports the tab pages as associated
 * components, turns off the design grid and passes mouse clicks on the design surface to the
 * control. WndProc takes left-button-down and left double-click messages, decodes the cursor
 * position and hands it to the TabControl that is the primary selection, found through a lazily
 * cached selection service. A double click that the control claims is kept from the base designer.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Galmeria.Studio.Forms.Browser
{
	/// <summary>
	/// TabControlDesigner
	/// </summary>
	public class TabControlDesigner : ParentControlDesigner
	{
		#region Private Fields

		private ISelectionService _selectionService;

		#endregion Private Fields

		#region Public Properties

      #region AssociatedComponents Property Implementation

	  /// <summary>
	  /// AssociatedComponents
	  /// </summary>
	  public override ICollection AssociatedComponents
	  {
		    get
			{
		        if (Control is TabControl)
		        {
		            // Designer operations on the control then also cover its pages.
		            return ((TabControl) Control).TabPages;
		        }
		        return base.AssociatedComponents;
		    }
	  }

      #endregion AssociatedComponents Property Implementation

	  /// <summary>
	  /// SelectionService
	  /// </summary>
	  public ISelectionService SelectionService
	  {
		    get
			{
		        if (_selectionService == null)
		        {
		            // Looked up once and cached; if the service is missing this stays null and is
		            // requested again on the next read.
		            _selectionService = (ISelectionService) GetService(typeof (ISelectionService));
		        }
		        return _selectionService;
		    }
	  }

      #region DrawGrid Property Implementation

	  /// <summary>
	  /// DrawGrid
	  /// </summary>
	  protected override bool DrawGrid
	  {
		    get
			{
		        // No grid is painted on the control's surface at design time.
		        return false;
		    }
	  }

      #endregion DrawGrid Property Implementation

		#endregion Public Properties

		#region Protected Methods

      #region Overridden TabControlDesigner Members

	  /// <summary>
	  /// WndProc
	  /// </summary>
	  protected override void WndProc(ref Message msg)
	  {
		    // 513 is the Win32 WM_LBUTTONDOWN message and 515, below, is WM_LBUTTONDBLCLK.
		    if (msg.Msg == 513)
		    {
		        // When nothing, or something other than a TabControl, is the primary selection,
		        // the message goes straight to the base designer.
		        TabControl ctl = SelectionService.PrimarySelection as TabControl;
		        if (ctl != null)
		        {
		            // The low word of LParam is x and the high word is y; casting through short
		            // keeps coordinates that are left of or above the origin negative, so a low
		            // word of 0xFFFF gives -1 rather than 65535.
		            int x = (short) ((int) msg.LParam & 65535);
		            // For example, LParam 0x00140032 gives x = 50 and y = 20.
		            int y = (short) (((int) msg.LParam & -65536) >> 16);
		            ctl.ExternalMouseTest(msg.HWnd, new Point(x, y));
		        }
		    }
		    else if (msg.Msg == 515)
		    {
		        TabControl ctl2 = SelectionService.PrimarySelection as TabControl;
		        if (ctl2 != null)
		        {
		            int x2 = (short) ((int) msg.LParam & 65535);
		            int y2 = (short) (((int) msg.LParam & -65536) >> 16);
		            if (ctl2.WantDoubleClick(msg.HWnd, new Point(x2, y2)))
		            {
		                // Returning here skips base.WndProc, so the designer's default
		                // double-click handling does not run.
		                return;
		            }
		        }
		    }

		    base.WndProc(ref msg);
	  }

      #endregion Overridden TabControlDesigner Members

		#endregion Protected Methods
	}
}
