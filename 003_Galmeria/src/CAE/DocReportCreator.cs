using Galmeria.Studio.Solution;
using System;

namespace Galmeria.CAE
{
    public class DocReportCreator : IObjectCreator
    {
        private Type _Type;
        public DocReportCreator(Type type)
        {
            _Type = type;
        }

        public object Create()
        {
            // Returns null if _Type does not derive from ReportDocument; a type without a
            // parameterless constructor throws.
            ReportDocument doc = Activator.CreateInstance(_Type) as ReportDocument;
            return doc;
        }
    }

    /// <summary>
    /// T is only constrained to class, so a T that is not a ReportDocument makes Create return
    /// null.
    /// </summary>
    public class DocReportCreator<T> : DocReportCreator
        where T : class
    {
        public DocReportCreator() : base(typeof(T)) { }
    }
}
