/*
 * Wraps a Revit AreaVolumeSettings object behind IAreaVolumeSettings. ComputeVolumes reads and
 * writes the wrapped object directly, so a change made here is seen by anything else that holds
 * the same Revit settings object.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.Analysis;
using Guard;

namespace Galmeria.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Settings of area and volume computation.
    /// </summary>
    public sealed class RevitAreaVolumeSettings : IAreaVolumeSettings
    {
        private readonly AreaVolumeSettings _revitSettings;

        public RevitAreaVolumeSettings(AreaVolumeSettings settings)
        {
            // A null argument is rejected here, so the property accessors never need their own
            // null check.
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

            _revitSettings = settings;
        }

        /// <summary>
        /// Whether volumes are computed.
        /// </summary>
        public bool ComputeVolumes
        {
            get => _revitSettings.ComputeVolumes;
            set => _revitSettings.ComputeVolumes = value;
        }
    }
}
