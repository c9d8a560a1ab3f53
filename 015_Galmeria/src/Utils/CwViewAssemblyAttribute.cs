using System;

namespace Galmeria.Utils
{
    /// <summary>
    /// Наименые сборки подменяющий относящиеся к визуальным компонентам найденным в текущей сборке.
    /// </summary>
    public class CwViewAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Name of the assembly that replaces the view components found in the current assembly.
        /// </summary>
        public string AssemblyName { get; set; }
    }
}
