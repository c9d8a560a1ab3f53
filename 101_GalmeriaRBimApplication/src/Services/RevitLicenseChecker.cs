using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RBim.AddIn.Services
{
    /// <summary>
    /// The licence check of the add-in. No licence and no licence service come with this build, so it refuses;
    /// whatever asks it (RevitUpdater) stays off.
    /// </summary>
    public sealed class RevitLicenseChecker : IRevitLicenseChecker
    {
        public bool IsValid()
        {
            return false;
        }
    }
}
