/*
 * Collection of data assemblies that can also be looked up by a reflection Assembly through its
 * indexer.
 */
using System.Reflection;

namespace Galmeria.Data
{
    public interface IDataAssemblyCollection : Galmeria.Studio.Tree.IItemCollection<IDataAssembly>
    {
        IDataAssembly this[Assembly type] { get; }
    }
}
