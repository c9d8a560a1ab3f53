/*
 * Opens the document-core dialogs behind IDocCoreUIService, which is registered through the
 * CwSingletone attribute. Each method builds a form, passes it its input, shows it modally with
 * ShowDialog and hands back what the user picked or typed. The methods share no state, so they can
 * be called in any order.
 */
using Galmeria.Kit;
using System.Collections.Generic;
using System.Windows.Forms;
using Galmeria.Studio.Doc_Core;
using Galmeria.Utils;

namespace Galmeria.Studio.DocCore
   {
   [CwSingletone(Iface = typeof(IDocCoreUIService))]
   class DocCoreUIService : IDocCoreUIService
      {
      #region IDocCoreUIService Members

      /// <summary>
      /// Returns true and the form's SelectedTable only when the dialog closes with OK. Cancel, or
      /// closing the window, gives false and a null table.
      /// </summary>
      public bool SelectTables(out DocSchemaTable selectedTable, List<DocSchemaTable> tables)
         {
         selectedTable = null;
         using (SelectTableForm form = new SelectTableForm())
            {
            form.SetTables(tables);
            if (form.ShowDialog() == DialogResult.OK)
               {
               selectedTable = form.SelectedTable;
               return true;
               }
            }
         return false;
         }

      public void ShowPatternEditorForm(DocSchema schema, IPattern pattern)
         {
         var form = new Forms.PatternEditorForm() { Schema = pattern.DocSchema };
         try
            {
            form.SetPattern(pattern);
            // The editor opens maximized; the finally block disposes the form even when SetPattern
            // or ShowDialog throws.
            form.WindowState = FormWindowState.Maximized;
            form.ShowDialog();
            }
         finally
            {
            if (form != null)
               {
               form.Dispose();
               }
            }
         }

      public void ShowDocSettingsForm(SettingsItem settingsItem)
         {
         using (DocSettingsForm form = new DocSettingsForm())
            {
            form.SetSettings(settingsItem);
            form.ShowDialog();
            }
         }

      /// <summary>
      /// newName stays an empty string unless the dialog ends with OK, and the return value tells
      /// the caller whether to use it.
      /// </summary>
      public bool ShowRenameForm(string oldName, string description, out string newName)
         {
         newName = string.Empty;
         bool result;
         using (RenameForm form = new RenameForm(oldName, description))
            {
             result = form.ShowDialog() == DialogResult.OK;
             if (result)
                {
                newName = form.NewName;
                }
            }
         return result;
         }

      #endregion IDocCoreUIService Members
      #region IDocCoreUIService Members

      public DocSubPatternAttribute SelectSubStructure(List<DocSubPatternAttribute> subPatternAttributes)
         {
         var form = new SelectSubpatternForm(subPatternAttributes);
            {
            // The selection is returned whatever the dialog result.
            form.ShowDialog();
            return form.SelectedSubPattern;
            }
         }

      #endregion
      }
   }
