/*
 * Two unit tests check document and note pattern files. Each test walks the entries of a settings
 * item and builds each file path from that settings file's directory. It loads each pattern and
 * reports its IsPatternValid result as an info or error message. A flag collects failures, so
 * every pattern is reported before one assertion fails the test at the end. CheckSchemas first
 * creates each report document type to learn its configuration and schema names, while
 * CheckNotePatterns gets its settings item straight from the note service.
 */
using System.IO;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.NoteCore;
using Galmeria.Studio.Solution;
using Galmeria.Studio.UnitTest;

namespace Galmeria.CAE.UnitTests
{
    [CwTestClass(Text = "Проверка шаблонов документов")]
    class UnitTestDocSchemasChecks
    {
        [CwTest]
        public void CheckSchemas()
        {
            bool isErrors = false;
            // Types whose Object is null are tried as well, because the ReportDocument check
            // happens only after the document is created; types that yield no ReportDocument are
            // skipped.
            foreach (IDocumentType docType in CaeAddin.Studio.DocTypes)
            {
                if (docType.Object == null || typeof(ReportDocument).IsAssignableFrom(docType.Object))
                {
                    // A type whose Create result is not an IDocument is skipped; doc.Create() is
                    // called before doc.Object is inspected.
                    var doc = docType.Create() as IDocument;
                    if (doc != null)
                    {
                        doc.Create();
                        if (doc.Object != null && doc.Object is ReportDocument)
                        {
                            ReportDocument reportDoc = doc.Object as ReportDocument;
                            string docConfigName = reportDoc.GetConfigName();
                            string schemaName = reportDoc.GetSchemaName();
                            string currentTemplateFile = DocSettingsManager.GetActivePattern(docConfigName);
                            // An empty template file on the config item is filled from the active
                            // pattern, then the active pattern is set to the config item's file,
                            // so the two agree before the pattern settings are loaded.
                            if (string.IsNullOrEmpty(reportDoc.ConfigItem.TemplateFile))
                                reportDoc.ConfigItem.TemplateFile = currentTemplateFile;
                            DocSettingsManager.SetActivePattern(docConfigName, reportDoc.ConfigItem.TemplateFile);
                            var patterns = PatternsSettingsItem.Load(docConfigName);
                            // When Load returns null, a new settings item carrying the report's
                            // schema name is used instead.
                            if (patterns == null)
                            {
                                patterns = new PatternsSettingsItem();
                                patterns.SchemaName = schemaName;
                            }
                            // FileName is set to the settings file before the loop, because each
                            // child file path is resolved relative to its directory.
                            patterns.FileName = docConfigName;
                            foreach (SettingFileItem setting in patterns.Children)
                            {
                                string configDir = Path.GetDirectoryName(patterns.FileName);
                                string configFile = Path.Combine(configDir, setting.FileName);
                                // Note pattern entries are skipped here, because CheckNotePatterns
                                // checks them with NotePattern.Load.
                                if (!(setting is NotePatternSettingFileItem))
                                {
                                    DocPattern pattern = DocPattern.Load(configFile);
                                    // A file for which DocPattern.Load returns null is neither
                                    // reported nor counted as an error.
                                    if (pattern != null)
                                    {
                                        if (pattern.IsPatternValid)
                                            Assert.Message(new TestMessage(
                                                               string.Format("Шаблон документа \"{0}\" : \"{1}\" прошел проверку",
                                                                             docType.Name, pattern.Path), TestMessageType.InfoExt));
                                        else
                                        {
                                            Assert.Message(new TestMessage(
                                                               string.Format("Шаблон документа \"{0}\" : \"{1}\" не прошел проверку",
                                                                             docType.Name, pattern.Path), TestMessageType.Error));
                                            isErrors = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Fails once, after all document types are processed, if any pattern was invalid; the
            // earlier error messages name which ones.
            Assert.False(isErrors, "Проверка шаблонов документов не прошла");
        }

        [CwTest]
        public void CheckNotePatterns()
        {
            bool isErrors = false;
            var patterns = CaeModule.NoteService.GetNotePatternSettingsItem();
            // The directory is taken once before the loop, since every entry resolves against the
            // same settings file.
            string configDir = Path.GetDirectoryName(patterns.FileName);
			
            foreach (var item in patterns.Children)
            {
                // Only NotePatternSettingFileItem children are checked; other entries are ignored.
                var setting = item as NotePatternSettingFileItem;
                if (setting != null)
                {
                    string configFile = Path.Combine(configDir, setting.FileName);
                    var pattern = NotePattern.Load(configFile);
                    // A null result from NotePattern.Load is skipped without a message.
                    if (pattern != null)
                    {
                        if (pattern.IsPatternValid)
                            Assert.Message(new TestMessage(string.Format("Шаблон \"{0}\" прошел проверку", pattern.Path), TestMessageType.InfoExt));
                        else
                        {
                            Assert.Message(new TestMessage(string.Format("Шаблон \"{0}\" не прошел проверку", pattern.Path), TestMessageType.Error));
                            isErrors = true;
                        }
                    }
                }
            }
            // Fails only after every note pattern has been reported.
            Assert.False(isErrors, "Проверка шаблонов документов не прошла");
        }
    }
}
