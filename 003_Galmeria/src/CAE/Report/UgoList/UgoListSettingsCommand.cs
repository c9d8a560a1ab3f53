/*
 * Opens the UGO list settings form on the document's configuration: it loads the config, edits
 * ConfigRoot in a modal dialog, then saves.
 */
namespace Galmeria.CAE.Report.UgoList
{
    public sealed class UgoListSettingsCommand : DocReportCommand<Galmeria.CAE.UgoList>
    {
        protected override bool CheckReportPattern()
        {
            return true;
        }

        public override void DoImpl()
        {
            DocumentObject.LoadConfig();

            using (UgoListSettingsForm form = new UgoListSettingsForm())
            {
                form.SetData(DocumentObject.ConfigRoot);
                form.ShowDialog();
            }

            // Saved whatever the dialog result, after the form is disposed.
            DocumentObject.SaveConfig();
        }
    }
}
