/*
 * Declares an internal class that has only an empty parameterless constructor.
 */
namespace Galmeria.Studio.UnitTest
{
    internal class UnitTestReflector
    {
        public UnitTestReflector()
        {
        }
    }
}
