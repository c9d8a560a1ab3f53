/*
 * Wraps a Revit AreaVolumeSettings object behind the platform's IAreaVolumeSettings interface.
 * Reads and writes of the volume-computation flag go straight through to the wrapped Revit object.
 */
namespace Galmeria.RPlatform.Realization.Analysis
{
	public sealed class RevitAreaVolumeSettings : RBim.RPlatform.Analysis.IAreaVolumeSettings
	{
		private readonly Autodesk.Revit.DB.AreaVolumeSettings _revitSettings;

		public RevitAreaVolumeSettings(Autodesk.Revit.DB.AreaVolumeSettings settings)
		{
			Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
			_revitSettings = settings;
		}

		public bool ComputeVolumes
		{
			get => _revitSettings.ComputeVolumes;
			set => _revitSettings.ComputeVolumes = value;
		}
	}
}
