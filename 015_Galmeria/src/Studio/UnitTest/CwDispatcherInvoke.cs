using System;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// Marker attribute for one method, carrying no data and not inherited.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public class CwDispatcherInvoke : Attribute
    {
    }
}
