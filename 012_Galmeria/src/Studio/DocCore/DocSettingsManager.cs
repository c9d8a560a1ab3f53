/*
 * Static helpers that load a patterns settings file, show it for editing, or read and change its
 * active pattern, writing changes back through ItemSerializer. FileName is set on each loaded item
 * before ActivePattern is read or written.
 */
using Galmeria.Studio.Reflection;

namespace Galmeria.Studio.DocCore
{
    public class DocSettingsManager
    {
        public static void ShowSettings(string schemaName, string fileName)
        {
            var settings = PatternsSettingsItem.Load(fileName);
            // With no loadable settings, a new item for schemaName is shown and then saved to
            // fileName.
            if (settings == null)
            {
                settings = new PatternsSettingsItem();
                settings.SchemaName = schemaName;
            }
            settings.FileName = fileName;

        	DocCoreUtils.DocCoreUIService.ShowDocSettingsForm(settings);

            ItemSerializer.Serializer.Save(fileName, settings);
        }

        public static string GetActivePattern(string fileName)
        {
            var temp = PatternsSettingsItem.Load(fileName);
            if (temp == null)
            {
                return string.Empty;
            }
            // FileName must be set before ActivePattern, which resolves the current entry relative
            // to this file's directory.
            temp.FileName = fileName;
            return temp.ActivePattern;
        }
        public static void SetActivePattern(string fileName, string activePattern)
        {
            var temp = PatternsSettingsItem.Load(fileName);
            // Without an existing settings file, nothing is created or saved.
            if (temp == null)
                return;
            temp.FileName = fileName;
            temp.ActivePattern = activePattern;
            ItemSerializer.Serializer.Save(fileName, temp);
        }
        public static bool IsShowSettingCommand = false;
    }
}
