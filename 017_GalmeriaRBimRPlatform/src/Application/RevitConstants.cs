/*
 * Fixed file extensions for Revit families, projects and family templates, plus a family prefix
 * string.
 */
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RBim.RPlatform.Application
{
    /// <summary>
    /// Неизменяемые константы.
    /// </summary>
    public sealed class RevitConstants
    {
        public const string FamilyFileExtension = ".rfa";
        public const string ProjectFileExtension = ".rvt";
        public const string FamilyTemplateFileExtension = ".rft";
        public const string FamilyPrefix = "RChain.";
    }
}
