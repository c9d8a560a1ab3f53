/*
 * Read-only strings that describe the product, its version, the host Revit version, and the
 * folders, files and environment it works with.
 */
namespace Galmeria.RBim.RPlatform.Application
{
    public interface IApplicationInformation
    {
        string ProductName { get; }

        string Version { get; }

        string RevitVersion { get; }

        string ProductId { get; }

        string FamilyDirectory { get; }

        string ProgramDataFolder { get; }

        string AppDataFolder { get; }

        string SharedParametersFile { get; }

        string Environment { get; }

        string XmlTablesDirectory { get; }

        string FamilyTemplatesDirectory { get; }
    }
}
