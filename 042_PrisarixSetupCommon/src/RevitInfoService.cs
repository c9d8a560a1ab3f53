/*
 * Queries the Revit products installed on the machine to find which supported versions are present
 * and where each version's all-users add-in folder is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.RevitAddIns;

namespace Prisarix.SetupCommon
{
    public static class RevitInfoService
    {
        public static IEnumerable<RevitVersion> GetInstalledSupportedRevitVersions(
            IEnumerable<RevitVersion> supportedVersions)
        {
            // Intersect keeps only versions that are both installed and supported and drops
            // duplicates; ToArray takes the snapshot once, so callers can enumerate it repeatedly.
            return GetInstalledRevitVersions()
                .Intersect(supportedVersions)
                .ToArray();
        }

        private static IEnumerable<RevitVersion> GetInstalledRevitVersions()
        {
            return RevitProductUtility
                .GetAllInstalledRevitProducts()
                .Select(rp => rp.Version)
                .ToList();
        }

        public static string GetAddInPath(RevitVersion version)
        {
            var revitProduct = RevitProductUtility
                .GetAllInstalledRevitProducts()
                .FirstOrDefault(rp => rp.Version == version);
            // A version with no installed product raises RevitNotInstalledException instead of
            // returning a null path.
            if (revitProduct == null)
            {
                throw new RevitNotInstalledException();
            }

            return revitProduct.AllUsersAddInFolder;
        }
    }

    public class RevitNotInstalledException : Exception
    {
    }
}
