/*
 * A service with a single check that reports whether a license is valid.
 */
namespace Galmeria.RBim.RPlatform.Application
{
    public interface IRevitLicenseChecker : IRevitService
    {
        bool IsValid();
    }
}
