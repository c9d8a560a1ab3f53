using System;

namespace Galmeria.Studio.UnitTest
{
    /// <summary>
    /// Assembly-level marker attribute, allowed once per assembly, carrying no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class CwTestAssembly : Attribute
    {
    }
}
