/*
 * Command options: images and the help document default to enabled, and the availability checker
 * type defaults to null.
 */
using System;

namespace Galmeria.RBim.RPlatform.General
{
    public sealed class CommandConfiguration
    {
        public bool EnabledImages { get; set; } = true;

        public bool UseHelpDocument { get; set; } = true;

        public Type AvailabilityCheckerType { get; set; }
    }
}
