/*
 * Command that swaps a working drawings list report's pattern for the one from GetUpdatePattern
 * and then signals the change. It does nothing when no pattern is returned.
 */
using System.Collections.Generic;
using System.Windows;

using Galmeria.DocumentReport;
using Galmeria.Studio.DocCore;

namespace Galmeria.CAE
{
    public class WorkingDrawingsListUpdateCmd : DocReportCommand<WorkingDrawingsList>
    {
        public override void DoImpl()
        {
            DocPattern pattern = GetUpdatePattern();
            if (pattern == null) return;
            DocumentObject.Report.Children.Remove(DocumentObject.Report.Pattern);
            DocumentObject.Report.Children.Add(pattern);
            DocumentObject.OnChange();
        }
    }
}
