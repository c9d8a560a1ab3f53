/*
 * Contract for tree items that expose an image for display.
 */
using System.Windows.Media;

namespace Galmeria.Studio.WPF.TreeControl.ViewModel
{
	public interface IItemImageProvider
	{
		ImageSource Image { get;  }
	}
}
