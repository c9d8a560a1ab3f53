using System;
using Galmeria.Studio.DocCore;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Marks a class as a table of the note (callout) schema; a DocSchemaTableAttribute, so the
    /// note schema is built like the document ones.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class NoteTableAttribute : DocSchemaTableAttribute
    {
    }

    /// <summary>
    /// Marks a property as a field a note pattern can show.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class NoteFieldAttribute : ItemAttribute
    {
    }
}
