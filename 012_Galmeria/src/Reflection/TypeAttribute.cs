using System;

namespace Galmeria.Reflection
{
    /// <summary>
    /// Gives a class the text it is shown under (as ItemAttribute does for properties).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class TypeAttribute : ItemAttribute
    {
    }
}
