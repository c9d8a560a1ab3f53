/*
 * Gives access to the main window's native handle as an IntPtr.
 */
using System;

namespace Galmeria.Utils
{
	public interface IBvMainWindow
	{
		IntPtr Handle { get; }
	}
}
