/*
 * Holds the installation, local-settings and help folder paths, and moves local settings by file
 * name.
 */
namespace Galmeria.Studio.Core
{
	public interface IDirectories
	{
		string ProgramInstallation { get; set; }
		string LocalUserSettings { get; set; }
		string Help { get; set; }
		void MoveLocalSettings(string fileName);
	}
}
