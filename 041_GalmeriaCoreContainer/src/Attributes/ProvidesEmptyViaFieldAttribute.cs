using Guard;

namespace Galmeria.Core.Container.Attributes
{
    /// <summary>
    ///     Defines the name of the field to be used as empty value source. The field is expected to be public and
    ///     static. The exception will be thrown if it is not
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ProvidesEmptyViaFieldAttribute : Attribute
    {
        /// <summary>
        /// The name is not checked here. A misspelled or non-public field only fails when
        /// EmptyRegistry of that class is first touched.
        /// </summary>
        public ProvidesEmptyViaFieldAttribute(string emptyFieldName)
        {
            Guard.ThrowIf.Argument.IsNull(emptyFieldName);
            
            EmptyFieldName = emptyFieldName;
        }
        
        public string EmptyFieldName { get; }
    }
}
