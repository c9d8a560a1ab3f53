using System;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// Denotes the method is a UnitTest test method.
    /// This attribute must appear on a public, non-static, and returning void method with no parameters.
    /// It must be contained within a container class decorated with the TestClassAttribute attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited=true)]
    public class CwTestAttribute : Attribute
    {
    }
}
