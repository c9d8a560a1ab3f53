using System;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Names the IPropertyGridMenuProvider that adds toolbar buttons to the property grid for
    /// objects of the marked class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class PropertyGridMenuProviderAttribute : Attribute
    {
        public PropertyGridMenuProviderAttribute(Type provider)
        {
            Provider = provider;
        }

        public Type Provider { get; private set; }
    }
}
