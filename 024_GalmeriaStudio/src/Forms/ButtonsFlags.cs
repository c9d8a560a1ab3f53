using System;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Which dialog buttons a Buttons control shows (Buttons.ButtonsFlags; the default is OK | Cancel).
    /// </summary>
    [Flags]
    public enum ButtonsFlags
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 4,
        No = 8,
        Retry = 16,
        Ignore = 32,
        Abort = 64,
        Help = 128
    }
}
