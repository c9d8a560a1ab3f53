/*
 * Holds a composite's data-assembly children and finds one by a reflection Assembly, matching the
 * assembly's full name against each item's stored name.
 */
using Galmeria.Studio.Tree;
using Galmeria.Platform;
using Galmeria.Studio;
using System.Reflection;

namespace Galmeria.Data
{
    class DataAssemblyCollection : ItemCollectionAdapter<DataAssembly, IDataAssembly>, IDataAssemblyCollection
    {

        public DataAssemblyCollection(IItemComposite itemComposite) : base(itemComposite) { }

        public IDataAssembly this[Assembly assembly]
        {
            get
            {
                foreach (IDataAssembly item in this)
                {
                    // Linear scan: returns the first match, or null if no item matches.
                    if (assembly.FullName == item.AssemblyName)
                        return item;
                }
                return null;
            }
        }
    }
}
