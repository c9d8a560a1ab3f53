/*
 * Contract for a tree item tied to a reflection Assembly. It exposes the assembly's model, data
 * types, name and visibility, and creates new sources through CreateSource.
 */
using Galmeria.Studio.Tree;
using System.Reflection;

namespace Galmeria.Data
{
    public interface IDataAssembly : IItemComposite
    {
        IDataModel DataModel { get; }
        IDataTypeCollection DataTypes { get; }
        IDataSource CreateSource();
        string AssemblyName { get; }
        Assembly Assembly { get; }
        bool Visible {get;set;}
    }
}
