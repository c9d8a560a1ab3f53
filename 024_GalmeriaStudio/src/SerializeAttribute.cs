using System;

namespace Galmeria.Studio.Attributes
{
    /// <summary>
    /// Marks a property or field that Serializer&lt;T&gt; writes to and reads from the XML settings file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class SerializeAttribute : Attribute
    {
    }
}
