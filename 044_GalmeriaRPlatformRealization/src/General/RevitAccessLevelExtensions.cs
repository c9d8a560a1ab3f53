using System;
using Autodesk.Revit.DB.ExtensibleStorage;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    /// <summary>
    /// Maps the platform's access level to the host's one to one.
    /// </summary>
    internal static class RevitAccessLevelExtensions
    {
        public static AccessLevel GetRevitAccessLevel(this RevitAccessLevel accessLevel)
        {
            switch (accessLevel)
            {
                case RevitAccessLevel.Public:
                    return AccessLevel.Public;
                case RevitAccessLevel.Vendor:
                    return AccessLevel.Vendor;
                case RevitAccessLevel.Application:
                    return AccessLevel.Application;
                default:
                    // A level added to the platform enum without a case here throws at run time
                    // rather than mapping silently.
                    throw new ArgumentOutOfRangeException(nameof(accessLevel), accessLevel, null);
            }
        }
    }
}
