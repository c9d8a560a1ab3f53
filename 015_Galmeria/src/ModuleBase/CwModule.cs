/*
 * Gives a module a create/destroy lifecycle reached through ICwModule, with overridable hooks, and
 * gathers the components a module exposes as public properties by reflecting over its runtime
 * type.
 */
using System.Collections;
using System.Reflection;

namespace Galmeria.ModuleBase
{
    public class CwModule : ICwModule
    {
        /// <summary>
        /// This explicit implementation is callable only through an ICwModule reference and
        /// forwards to the overridable hook; both base hooks return 1.
        /// </summary>
        int ICwModule.create()
        {
            return createModule();
        }

        int ICwModule.destroy()
        {
            return destroyModule();
        }

        protected virtual int createModule()
        {
            return 1;
        }

        protected virtual int destroyModule()
        {
            return 1;
        }

        public ArrayList getModuleComponentList()
        {
            ArrayList list = new ArrayList();
            
            System.Type t = GetType();

            // Проходим по всем свойствам модуля и находим сабкомпоненты
            PropertyInfo[] pl = t.GetProperties();
            foreach (PropertyInfo pi in pl)
            {
                System.Type pt = pi.PropertyType;
                // IsSubclassOf is strict, so a property declared exactly as CwComponent or as an
                // interface type is skipped, while a null property value is still added.
                if (pt.IsSubclassOf(typeof(CwComponent)))
                {
                    // Получаем значение свойства, так как его тип является наследником CwComponent
                    ICwComponent cb = (ICwComponent)pi.GetValue(this, null); 
                    list.Add(cb);
                }
            }

            return list;
        }
    }
}
