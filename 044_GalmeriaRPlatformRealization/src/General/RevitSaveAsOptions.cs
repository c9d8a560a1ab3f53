/*
 * Wraps Revit SaveAsOptions, rejecting null, and maps the overwrite flag straight onto the wrapped
 * object, so setting it changes the exposed SaveAsOptions itself.
 */
using Autodesk.Revit.DB;
using Galmeria.RBim.RPlatform.General;

namespace Galmeria.RPlatform.Realization.General
{
    public sealed class RevitSaveAsOptions : ISaveAsOptions
    {
        public SaveAsOptions SaveAsOptions { get; }

        public RevitSaveAsOptions(SaveAsOptions saveAsOptions)
        {
            Guard.ThrowIf.Argument.IsNull(saveAsOptions, nameof(saveAsOptions));

            SaveAsOptions = saveAsOptions;
        }


        public bool OverwriteExistingFile
        {
            get { return SaveAsOptions.OverwriteExistingFile; }

            set { SaveAsOptions.OverwriteExistingFile = value; }
        }
    }
}
