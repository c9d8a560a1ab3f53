using Galmeria.Utils;

namespace Galmeria.CAE.GraphEditor
{
    /// <summary>The graph editor draws with WPF brushes: a CwColor as a WPF colour.</summary>
    internal static class CwColorExtensions
    {
        public static System.Windows.Media.Color Convert(this CwColor color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
