/*
 * Chooses a note pattern for an object by note type, using per-type lists of pattern items loaded
 * from an XML file stored next to the current note pattern file. Note types are registered with
 * AddNoteConvertItem, and LoadSettings refills only those registered types from the file. Convert
 * reloads the file on every call before searching. ShowSettings lets the user edit the in-memory
 * lists in a form and optionally saves them back to the same file.
 */
using System.Collections.Generic;
using System.IO;
using static GalvaRio.Utils;
using Galmeria.Studio;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public class NoteConverterService : CwComponent
    {
        [NotCheckedFieldOrPropCwComponent]
        private readonly List<NoteConvertItem> _noteConvertItems = new List<NoteConvertItem>();

        public override int initialize()
        {
            // Hooks the edit action so that editing the converter from the note pattern settings
            // opens this service's form.
            NotePatternsSettingsItem.EditConverterAction = ShowSettings;
            return base.initialize();
        }

        /// <summary>
        /// Returns the first pattern item of the matching type whose IsValidForObject accepts the
        /// object, so item order sets priority. Returns null when the file cannot be loaded, the
        /// type is not registered, or nothing matches.
        /// </summary>
        public NotePatternItem Convert(object obj, int noteTypeId)
        {
            if (LoadSettings(SettingsFileName) == false)
                return null;

            NoteConvertItem item = GetNoteConvertItemsByNoteType(noteTypeId);
            if (item == null)
                return null;

            foreach (NotePatternItem notePatternItem in item.NotePatternItems)
            {
                if (notePatternItem.IsValidForObject(obj))
                    return notePatternItem;
            }
            return null;
        }

        private NoteConvertItem GetNoteConvertItemsByNoteType(int noteTypeId)
        {
            foreach (NoteConvertItem noteConvertItem in _noteConvertItems)
            {
                // Compares the enum cast to int with the numeric id; the first registered item of
                // that type wins.
                if ((int)noteConvertItem.NoteType == noteTypeId)
                    return noteConvertItem;
            }
            return null;
        }

        /// <summary>
        /// Returns false and leaves the lists untouched when the file does not yield an
        /// ItemComposite.
        /// </summary>
        private bool LoadSettings(string fileName)
        {
            ItemComposite settingsCompositeItem = ItemSerializer.Serializer.Load(fileName) as ItemComposite;
            if (settingsCompositeItem == null)
                return false;

            {
                foreach (NoteConvertItem noteConvertItem in _noteConvertItems)
                {
                    // Each registered item is emptied and refilled from every file entry with the
                    // same NoteType, so two entries of one type are concatenated and entries for
                    // unregistered types are dropped.
                    noteConvertItem.Children.Clear();
                    foreach (IItem item in settingsCompositeItem.Children)
                    {
                        NoteConvertItem newNoteConvertItem = item as NoteConvertItem;
                        if (newNoteConvertItem == null)
                            continue;
                        if (newNoteConvertItem.NoteType != noteConvertItem.NoteType)
                            continue;

                        foreach (IItem subItem in newNoteConvertItem.Children)
                        {
                            noteConvertItem.Children.Add(subItem);
                        }
                    }
                }
            }
            return true;
        }

        private void SaveSettings(string fileName)
        {
            // Stores the registered items themselves as children, the shape LoadSettings matches
            // by NoteType.
            ItemComposite settingsCompositeItem = new ItemComposite();

            foreach (NoteConvertItem noteConvertItem in _noteConvertItems)
            {
                settingsCompositeItem.Children.Add(noteConvertItem);
            }

            ItemSerializer.Serializer.Save(fileName, settingsCompositeItem);
        }

        public string SettingsFileName
        {
            get
            {
                // Derives the name from the pattern path: for patterns\notes.xml it returns
                // patterns\notes_convert.xml.
                NotePattern notePattern = CaeModule.NoteService.GetPattern();
                string directory = Path.GetDirectoryName(notePattern.Path);
                string fileName = Path.GetFileNameWithoutExtension(notePattern.Path);
                fileName += "_convert.xml";
                return Path.Combine(directory, fileName);
            }
        }

        public void ShowSettings()
        {
            NotePattern notePattern = CaeModule.NoteService.GetPattern();
            if (notePattern == null)
            {
                MessageBox.Show("Файл шаблона выносок поврежден.", "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                return;
            }

            // The load result is not checked, so with no settings file the form shows the lists as
            // currently held in memory.
            LoadSettings(SettingsFileName);
            using (NoteConverterSettingsFrom form = new NoteConverterSettingsFrom())
            {
                form.SetNoteConvertItems(_noteConvertItems);
                form.ShowDialog();
            }
            {
                // Asked after the form closes, however it was closed; only Yes writes the file.
                if (MessageBox.Show("Сохранить изменения?", "Сохранение", BvMessageBoxButton.YesNo, BvMessageBoxImage.Question) == BvDialogResult.Yes)
                {
                    SaveSettings(SettingsFileName);
                }
            }
        }

        /// <summary>
        /// Registration must happen before LoadSettings for the type to receive content from the
        /// file.
        /// </summary>
        public void AddNoteConvertItem(string text, NoteTypeEnum noteType)
        {
            _noteConvertItems.Add(new NoteConvertItem(text, noteType));
        }
    }
}
