using Guard;

namespace Galmeria.Core.Container
{
    public static class AssemblyPrefixProvider
    {
        /// <summary>
        /// Namespace prefix including the trailing dot, so "Galmeria.Core" matches and
        /// "GalmeriaCore" does not.
        /// </summary>
        public const string Prefix = "Galmeria.";
    }
}
