using Galmeria.Reflection;

namespace Galmeria.CAE.Report.WorkingDrawingList
{
    /// <summary>
    /// Marks a field of the working drawings list's schema (as AppliedDocsListFieldAttribute does for its list).
    /// </summary>
    public class WorkingDrawingListFieldAttribute : ItemAttribute
    {
    }
}
