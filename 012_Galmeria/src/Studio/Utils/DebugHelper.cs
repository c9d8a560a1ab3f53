
/*
 * Holds a static message method that takes a string and returns without using it.
 */
namespace Galmeria.Studio.Utils
{
    public sealed class DebugHelper
    {
        public static void MessageBox(string message)
        {
        }
    }
}
