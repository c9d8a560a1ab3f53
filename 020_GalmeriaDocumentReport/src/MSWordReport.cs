/*
 * Wraps one Word automation session. PrepareDocument starts a hidden Word instance and creates a
 * document from the template. Subclasses then fill the protected table field through MakeTable or
 * GetFirstTable, and SetCustomFieldValues writes document properties and refreshes fields.
 * ReleaseApplication shows Word and drops the references. The app, document and table fields are
 * shared state that PrepareDocument must set before any other member touches them.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Object = System.Object;
using System.Reflection;
using System.IO;
using Galmeria.Studio.Forms;
using static GalvaRio.Utils;
using Galmeria.Utils;

namespace Galmeria.DocumentReport
{
    public class MSWordReport
    {

        public string TemplatePath
        {
            get
            {
                return _templatePath;
            }
            set
            {
                _templatePath = value;
            }
        }

        /// <summary>
        /// Returns false, after a message, when the IsFv check fails or Word cannot be started.
        /// Throws MSWordReportException for a null path or a file that does not exist. An empty
        /// path creates a document with no template.
        /// </summary>
        public bool PrepareDocument()
        {
            if (!DataGridObjects.IsFv)
            {
                GalvaRio.Utils.MessageBox.Show(Studio.MessageStrs.BOX_MESSAGE,
                    Studio.MessageStrs.BOX_TITLE, BvMessageBoxButton.OK, BvMessageBoxImage.Information);
                return false;
            }

            Object visibily = true;
            Object templatePath = _templatePath;
            // Empty is tested before null; comparing null with string.Empty is false, so null
            // falls through to the throw below.
            if (_templatePath == string.Empty)
            {
                templatePath = missing;
            }
            else
            {
                if (_templatePath == null)
                {
                    throw new MSWordReportException("Не задан шаблон");
                }
                else
                {
                    if (!File.Exists(_templatePath))
                    {
                        throw new MSWordReportException(string.Format("Не найден шаблон {0}", _templatePath));
                    }
                }
            }

            try
            {
                app = new Microsoft.Office.Interop.Word.ApplicationClass();
            }
            catch (System.Runtime.InteropServices.COMException error)
            {
                GalvaRio.Utils.MessageBox.Show("Невозможно запустить MS Word, возможно приложение не установлено\n" + error.Message,
                   "Ошибка", BvMessageBoxButton.OK, BvMessageBoxImage.Error);
                return false;
            }
            // Word stays hidden while it is being filled; ReleaseApplication makes it visible at
            // the end.
            app.Visible = false;
            // The last argument of Documents.Add is Visible, and the unused optional parameters
            // receive the missing value.
            document = app.Documents.Add(ref templatePath, ref missing, ref missing, ref visibily);
            ((_Document)document).Activate();
            return true;
        }

        protected void MakeTable(int numColls, int numRows)
        { 
            Object behavior = WdDefaultTableBehavior.wdWord8TableBehavior;
            Object autoFit = WdAutoFitBehavior.wdAutoFitContent;
            table = document.Tables.Add(app.Selection.Range, numRows, numColls, ref behavior, ref autoFit);
        }

        /// <summary>
        /// Sets table to the first table in the document, or to null when the document contains
        /// none.
        /// </summary>
        protected void GetFirstTable()
        {
            System.Collections.IEnumerator tableEnumerator = document.Tables.GetEnumerator();
            table = null;
            if (tableEnumerator.MoveNext())
            {
                table = tableEnumerator.Current as Table;
            }
        }

        /// <summary>
        /// Leaves Word running and visible with the document for the user. It neither closes nor
        /// quits Word; it only drops the references, so another report needs a new PrepareDocument.
        /// </summary>
        public void ReleaseApplication()
        {
            if (app != null)
            {
                app.Visible = true;
                app = null;
            }

            if (document != null)
            {
                document = null;
            }

            if (table != null)
            {
                table = null;
            }
        }

        /// <summary>
        /// Property values are written first, and fields are updated afterwards so that fields
        /// showing document properties display the new values. Headers and footers are refreshed
        /// per section because the story-range loop below reaches only the first range of each
        /// story type.
        /// </summary>
        protected void SetCustomFieldValues(ICustomFieldValuesSource source)
        {
            if (source == null)
            {
                return;
            }

            IDictionary<string, string> data = source.GetCustomFieldValues();
            foreach (KeyValuePair<string, string> keyValuePair in data)
            {
                SetCustomProperty(keyValuePair.Key, keyValuePair.Value);
            }

            foreach (Section section in document.Sections)
            {
                foreach (HeaderFooter headerFooter in section.Headers)
                {
                    headerFooter.Range.Fields.Update();
                }

                foreach (HeaderFooter headerFooter in section.Footers)
                {
                    headerFooter.Range.Fields.Update();
                }
            }

            foreach (Range range in document.StoryRanges)
            {
                range.Fields.Update();
            }
        }

        /// <summary>
        /// Uses late binding because CustomDocumentProperties comes back as an untyped object. Item
        /// looks up an existing property by name, and Value overwrites it. Any exception, such as
        /// one for a name the template does not define, is swallowed, and that property is left as
        /// it was.
        /// </summary>
        private void SetCustomProperty(String name, String value)
        {
            if (value == null)
            {
                value = string.Empty;
            }

            try
            {
                Object obj = document.CustomDocumentProperties;
                Type type = obj.GetType();
                obj = type.InvokeMember(
                        "Item",
                        BindingFlags.GetProperty,
                        null,
                        obj,
                        new Object[] { name }
                    );
                type = obj.GetType();
                type.InvokeMember(
                    "Value",
                    BindingFlags.SetProperty,
                    null,
                    obj,
                    new Object[] { value }
                );
            }
            catch
            {
            }
        }

        private string _templatePath;
        protected Microsoft.Office.Interop.Word.ApplicationClass app;
        protected Microsoft.Office.Interop.Word.Document document;
        protected Microsoft.Office.Interop.Word.Table table;

        /// <summary>
        /// Passed by ref for optional COM parameters that should take Word's default.
        /// </summary>
        protected static object missing = System.Reflection.Missing.Value;
    }
}
