using System;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// The list of document pattern files of one schema, with the active one marked; kept in a
    /// settings file next to the patterns.
    /// </summary>
    [ItemSerializable]
    public class PatternsSettingsItem : SettingsItem
    {
        /// <summary>
        /// Null when the file is missing or holds no pattern list.
        /// </summary>
        public static PatternsSettingsItem Load(string fileName)
        {
            try
            {
                return ItemSerializer.Serializer.Load(fileName) as PatternsSettingsItem;
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, fileName);
                return null;
            }
        }

        protected override bool CheckPattern(string filePath)
        {
            return DocPattern.Load(filePath) != null;
        }

        protected override SettingFileItem CreateNewSettingFileItem()
        {
            return new PatternSettingFileItem();
        }

        protected override void CreateNewPattern(string filePath)
        {
            DocPattern.CreateNew(filePath, SchemaName);
        }
    }

    /// <summary>
    /// A document pattern file in the list.
    /// </summary>
    [ItemSerializable]
    public class PatternSettingFileItem : SettingFileItem
    {
        protected override IPattern LoadPattern(string path)
        {
            return DocPattern.Load(path);
        }
    }
}
