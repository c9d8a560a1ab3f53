/*
 * Base module that reports success for create and destroy, and finds its components by reflection
 * over its own public properties.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Galmeria.ModuleBase
{
    public class CwModule : ICwModule
    {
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
            ArrayList componentList = new ArrayList();

            Type type = this.GetType();
            PropertyInfo[] properies = type.GetProperties();

            foreach(PropertyInfo p in properies)
            {
                Type pType = p.PropertyType;
                // Only properties declared as a class derived from CwComponent count; a property
                // typed as CwComponent itself or as ICwComponent is skipped.
                bool isComponentType = pType.IsSubclassOf(typeof(CwComponent));

                if(isComponentType == true)
                {
                    // The property value is added as it is, including null.
                    ICwComponent component = (ICwComponent)p.GetValue(this, null);
                    componentList.Add(component);
                }
            }

            return componentList;
        }
    }
}
