/*
 * Abstract base for a context-menu command collection that carries a name, set once in the
 * constructor and read-only afterwards.
 */
using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
    public abstract class EtMenu : ContextMenuCommandCollection, IEtMenu
    {
        string _name = "";
        public EtMenu(string name)
        {
            this._name = name;
        }
        public string Name
        {
            get { return this._name; }
        }
    }
}
