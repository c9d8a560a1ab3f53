/*
 * Add-in contract exposing its settings tabs as a list of ISettingsControl.
 */
using System.Collections.Generic;

namespace Galmeria.Settings
{
    public interface ISettingsAddIn
    {
        List<ISettingsControl> SettingsTabs { get; }
    }
}
