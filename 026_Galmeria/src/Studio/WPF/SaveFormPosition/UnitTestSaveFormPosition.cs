/*
 * Runs a test that shows a SaveFormTestWindow modally, so the call blocks until that window is
 * closed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Galmeria.Studio.UnitTest;

namespace Galmeria.Studio.WPF.SaveFormPosition
{
	class UnitTestSaveFormPosition
	{
		[CwTestAttribute]
		[CwDispatcherInvoke]
		public void CheckSaveFormPosition ()
		{
			var w = new SaveFormTestWindow();
			w.ShowDialog();
		}
	}
}
