using System;
using Galmeria.Reflection;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// Marks a class as a table of a document schema (DocSchema.BuildSchema); Text, Icon, Name and
    /// Category describe the table. PatternTableItemType is the table item made for it in a
    /// pattern (PatternTableItem when not set).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class DocSchemaTableAttribute : ItemAttribute
    {
        public Type PatternTableItemType { get; set; }
    }
}
