/*
 * Supplies installer settings: target Revit versions, application and company details, and build
 * and application data paths.
 */
using System.Collections.Generic;
using Autodesk.RevitAddIns;

namespace Prisarix.SetupCommon
{
    public interface ISetupInfoProvider
    {
        IEnumerable<RevitVersion> SupportedVersions { get; }
        ApplicationInfo ApplicationInfo { get; }
        CompanyInfo CompanyInfo { get; }
        string BuildPath { get; }
        string ApplicationDataPath { get; }
    }
}
