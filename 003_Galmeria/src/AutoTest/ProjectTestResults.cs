/*
 * Enumerates the results a project test can report; Unknown is first, so it is value zero and the
 * default.
 */
namespace Galmeria.AutoTest
{
    public enum ProjectTestResults
    {
        Unknown,
        Equal,
        Similar,
        Different,
        Exception
    }
}
