/*
 * Declares cloning and deleting text styles by name, listing styles of the current document and of
 * the database, and loading and saving settings records.
 */
using System.Collections.Generic;

namespace Galmeria.Acad
{
    public interface ITextStylesMgr
    {
        bool CloneTextStyleFromDb(string textStyleName);

        bool CloneTextStyleToDb(string textStyleName);

        bool DeleteTextStyleFromDb(string styleName);

        string[] GetCurDocTextStyles();

        string[] GetDbTextStyles();
        List<TextStyleSettingsRecord> LoadTextSettings();
        void SaveTextSettings(List<TextStyleSettingsRecord> recList);
    }
}
