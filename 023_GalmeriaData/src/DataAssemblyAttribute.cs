/*
 * Two assembly-level attributes derived from ItemAttribute, each allowed once per assembly: one is
 * a bare marker with no members, and the other carries an array of types set through
 * TypesForAssembly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class DataAssemblyAttribute : ItemAttribute
    {
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class DataAssembliesIncludeAttribute : ItemAttribute
    {
        Type[] _types;
        /// <summary>
        /// Returns the same array that was assigned, or null if none was set, because the setter
        /// stores the reference without checking or copying it.
        /// </summary>
        public Type[] TypesForAssembly
        {
            get { return _types; }
            set { _types = value; }
        }
    }
}
