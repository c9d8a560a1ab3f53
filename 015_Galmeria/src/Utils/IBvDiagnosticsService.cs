/*
 * Diagnostics service contract: a Show call and two memory-warning checks returning bool.
 */
using Galmeria.Studio.Utils;
using Galmeria.Platform;

namespace Galmeria.Utils
{
	public interface IBvDiagnosticsService
	{
		void Show();
		bool ShowMemoryWarning();
		bool ShowMemoryWarning3G();
	}
}
