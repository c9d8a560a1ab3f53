using System.Collections.Generic;
using System.Reflection;

namespace Galmeria.CAE
{
    /// <summary>
    /// The reports a project's auto-test compares: the values of the project's properties marked [ReportForTest].
    /// </summary>
    public static class ReportsForTestsCollector
    {
        public static List<object> CollectReports(object project)
        {
            var reports = new List<object>();
            foreach (PropertyInfo property in project.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.IsDefined(typeof(ReportForTestAttribute), true))
                    continue;
                object report = property.GetValue(project, null);
                if (report != null)
                    reports.Add(report);
            }
            return reports;
        }
    }
}
