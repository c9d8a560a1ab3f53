/*
 * Defines save-as options with a single flag for overwriting an existing file.
 */
namespace Galmeria.RBim.RPlatform.General {

    public interface ISaveAsOptions {
        bool OverwriteExistingFile { get; set; }
    }
}
