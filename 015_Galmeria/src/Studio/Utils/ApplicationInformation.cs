/*
 * Holds process-wide application identity strings that the host sets and that logging and mutex
 * naming read.
 */
using System;
using static GalvaRio.Utils;
using Galmeria.Studio.Core;

namespace Galmeria.Studio.Utils
{
    public static class ApplicationInformation
    {
        public static string CustomEnvString { get; set; }
        public static string ProductVersion { get; set; }
        public static string AppType { get; set; }
        public static string ApplicationName { get; set; }
        public static string ShortVersion
        {
            get
            {
                // Keeps one character after the first dot, so "3.14.2" becomes "3.1"; with no dot
                // the result is empty.
                int index = ProductVersion.IndexOf('.');
                return index != -1 ? ProductVersion.Remove(index + 2) : string.Empty;
            }
        }
    }
}
