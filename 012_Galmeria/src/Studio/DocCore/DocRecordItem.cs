using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// One saved report row: a DocRecordFieldItem per document column (DocReport.SaveDocument).
    /// </summary>
    [ItemSerializable]
    public class DocRecordItem : ItemComposite
    {
    }
}
