using System;

namespace Galmeria.Kit.RectPropertyControl
{
    /// <summary>
    /// Names the IRectPropertyGridMenuProvider that adds buttons to the rect property control for
    /// objects of the marked class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RectPropertyGridMenuProviderAttribute : Attribute
    {
        public RectPropertyGridMenuProviderAttribute(Type provider)
        {
            Provider = provider;
        }

        public Type Provider { get; private set; }
    }
}
