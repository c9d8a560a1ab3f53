/*
 * Declares the dialogs the document core opens: picking a table or sub-structure from a list,
 * editing a pattern, showing settings and renaming.
 */
using System.Collections.Generic;
using Galmeria.Studio.DocCore;

namespace Galmeria.Kit {
    public interface IDocCoreUIService {
        /// <summary>
        /// The bool result reports the outcome, and the chosen table comes back through the out
        /// parameter.
        /// </summary>
        bool SelectTables(out DocSchemaTable selectedTable, List<DocSchemaTable> tables);
        void ShowPatternEditorForm(DocSchema schema, IPattern pattern);
        void ShowDocSettingsForm(SettingsItem settingsItem);
        /// <summary>
        /// The bool result reports the outcome, and the entered name comes back through newName.
        /// </summary>
        bool ShowRenameForm(string oldName, string description, out string newName);
        DocSubPatternAttribute SelectSubStructure(List<DocSubPatternAttribute> subPatternAttributes);
    }
}
