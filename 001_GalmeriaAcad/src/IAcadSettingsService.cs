/*
 * Declares read-write bool mode flags, one property per setting.
 */
using Galmeria.Acad;

namespace Galmeria.Acad
{
	public interface IAcadSettingsService
	{
		bool IsTrunk {get; set;}
		bool ConnectorAngleMode {get; set;}
        bool ConnectorAngleDlgMode { get; set; }
		bool WoOsnapMode {get; set;}
		bool HDlgMode {get; set;}

		bool CpVisConnMode {get; set;}
		bool CpVisElemMode {get; set;}

	};
}
