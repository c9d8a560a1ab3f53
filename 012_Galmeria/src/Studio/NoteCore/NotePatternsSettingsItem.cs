/*
 * Connects the shared pattern-list settings to note patterns. A file is checked by loading it as a
 * NotePattern, new list entries are NotePatternSettingFileItem, and new files are made by
 * NotePattern.CreateNew for the current SchemaName. The menu is the base menu, plus a converter
 * command when the host has set an action.
 */
using System;
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.NoteCore
{
    /// <summary>
    /// The list of note (callout) pattern files, with the active one marked. The host may add a
    /// command that edits its note converter (EditConverterAction).
    /// </summary>
    [ItemSerializable]
    public class NotePatternsSettingsItem : SettingsItem
    {
        /// <summary>
        /// Static, so one action serves every instance; while it is null the converter command is
        /// left out of the menu.
        /// </summary>
        public static Action EditConverterAction { get; set; }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = base.GetMenuItems(isReadOnly);
            if (EditConverterAction != null)
            {
                ContextMenuCommandItem editConverter = new ContextMenuCommandItem("Настроить конвертер выносок");
                editConverter.Image = Images.Gear;
                // The lambda reads the property when clicked, so it runs whatever action is set at
                // that moment.
                editConverter.ClickDelegate = eventArgs => EditConverterAction();
                editConverter.DisplayStyle = ItemDisplayStyle.Image;
                items.Add(editConverter);
            }
            return items;
        }

        protected override bool CheckPattern(string filePath)
        {
            return NotePattern.Load(filePath) != null;
        }

        protected override SettingFileItem CreateNewSettingFileItem()
        {
            return new NotePatternSettingFileItem();
        }

        protected override void CreateNewPattern(string filePath)
        {
            NotePattern.CreateNew(filePath, SchemaName);
        }
    }
}
