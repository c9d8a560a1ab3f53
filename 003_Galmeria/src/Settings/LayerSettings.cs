/*
 * Reads layer records from, and adds them to, the Layers.config settings store through
 * SettingsManager. IsLoaded is a flag this class stores but never sets or checks itself.
 */
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Settings
{
    public class LayerSettings
    {
        private bool _isLoaded;

        public LayerSettings()
        {

        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { _isLoaded = value;}
        }

        public AcadSystemLayer GetLayer(string deviceName)
        {
            // Looks up the record under deviceName in Layers.config and passes SettingsManager's
            // result back unchanged.
            AcadSystemLayer record = SettingsManager.GetSettingRecord<AcadSystemLayer>("Layers.config", deviceName);
            return record;
        }

        // The OPS layers (013) give only the names, or the names, color and print flag.
        public void AddLayer(string categoryName, string descName, string layerName, CwColor layerColor = default(CwColor),
            bool isPrintable = true, LineWeigh lineWeigh = LineWeigh.Default)
        {
            // When only names are passed, the defaults give a printable layer with
            // default(CwColor) and the default line weight.
            AcadSystemLayer record = new AcadSystemLayer(layerName, layerColor, isPrintable, lineWeigh)
            {
                CategoryName = categoryName,
                DescName = descName
            };

            SettingsManager.AddSettingRecord("Layers.config", record);
        }
    }
}
