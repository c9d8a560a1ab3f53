/*
 * Holds OmniClass table codes as dotted-number string constants for comparing against
 * classification values.
 */
namespace Galmeria.RBim.RPlatform.General
{
    public static class RevitOmniClass
    {
        public const string FireDetectionOthersComponents = "23.85.30.21.11.17";
        public const string FireAndSmokeDetectors = "23.85.30.21.11.11";
    }
}
