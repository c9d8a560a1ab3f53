/*
 * Static helpers around the note settings file: showing it for editing and saving it, building it
 * without any UI, loading the active note pattern, and letting the user pick one pattern item. The
 * last picked name is kept in a static field across calls to preselect it in the selection form.
 */
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Studio.NoteCore
{
	public class NoteSettingsManager
	{
		public static void ShowSettings(string schemaName, string fileName)
		{
            var settings = ItemSerializer.Serializer.Load(fileName) as NotePatternsSettingsItem;
			if (settings == null)
			{
                settings = new NotePatternsSettingsItem();
				settings.SchemaName = schemaName;
			}
			settings.FileName = fileName;
            DocCoreUtils.DocCoreUIService.ShowDocSettingsForm(settings);
            ItemSerializer.Serializer.Save(fileName, settings);
		}

        /// <summary>
        /// Same loading and fallback as ShowSettings, without the form and without saving.
        /// </summary>
        public static NotePatternsSettingsItem GetSettingsItemSettingsItem(string schemaName, string fileName)
        {
            var settings = ItemSerializer.Serializer.Load(fileName) as NotePatternsSettingsItem;
            if (settings == null)
            {
                settings = new NotePatternsSettingsItem();
                settings.SchemaName = schemaName;
            }
            settings.FileName = fileName;
            return settings;
        }

		public static NotePattern GetActivePattern(string fileName)
		{
            var settings = ItemSerializer.Serializer.Load(fileName) as NotePatternsSettingsItem;
            if (settings == null)
                return null;
            // FileName is needed before ActivePattern, which resolves the current child relative
            // to this file's directory.
            settings.FileName = fileName;
            if (string.IsNullOrEmpty(settings.ActivePattern))
                return null;
            return NotePattern.Load(settings.ActivePattern);
		}

		static string _lastSelectedPatternName = string.Empty;

		public static NotePatternItem UserSelectNotePattern(System.Type type, string configPath)
		{
			var pattern = NoteSettingsManager.GetActivePattern(configPath);
			if (pattern == null)
			{
                GalvaRio.Utils.MessageBox.Show("Файл шаблона выносок поврежден.", "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
				// After the error an empty pattern is used, so the method continues with nothing
				// to choose from.
				pattern = new NotePattern();
			}

			var patternItems = new List<NotePatternItem>();
			// A null type means all pattern items; otherwise only those whose table type accepts
			// the type.
			if (type == null)
			{
				patternItems = pattern.PatternItems;
			}
			else
			{
				patternItems.AddRange(pattern.GetPatternItems(type));
			}
			// No candidates gives null; a single candidate is returned without showing the form.
			if (patternItems.Count == 0)
				return null;
			if (patternItems.Count == 1)
				return patternItems[0];

            using (var form = DocCoreUtils.NoteSelectFormFactory.CreateForm())
			{
				form.AddNotes(patternItems);
				if (!string.IsNullOrEmpty(_lastSelectedPatternName))
				{
					foreach (var item in patternItems)
					{
						if (item.Name == _lastSelectedPatternName)
						{
							form.SelectedPatternItem = item;
							break;
						}
					}
				}

				// Only a confirmed form returns a selection and remembers its name; otherwise the
				// method returns null.
				if (form.ShowForm())
				{
					if (form.SelectedPatternItem != null)
					{
						_lastSelectedPatternName = form.SelectedPatternItem.Name;
					}
					return form.SelectedPatternItem;
				}
			}
			return null;
		}
	}
}
