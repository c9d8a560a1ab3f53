/*
 * Reflection fallback for the generated accessors when they cannot call a property directly. It
 * finds an instance property by name on the object's runtime type, public or not, then sets or
 * reads it. An unknown name is not an error: setting does nothing and reading returns null.
 * AccessorException carries the message that generated methods throw for a property lacking the
 * needed accessor.
 */
using System;
using System.Reflection;
using Galmeria.Common;

namespace Galmeria.Acad.Emit
{
    public class ObjPropertyAccessor
    {
        public static void SetValue(object obj, string prpName, object value)
        {
            const BindingFlags pFlag = BindingFlags.Public |
                                       BindingFlags.NonPublic |
                                       BindingFlags.SetProperty |
                                       BindingFlags.GetProperty |
                                       BindingFlags.Instance;
            // obj must not be null, since its runtime type is read first.
            PropertyInfo objPropInfo = obj.GetType().GetProperty(prpName, pFlag);
            if (objPropInfo == null) return;
            objPropInfo.SetValue(obj, value, null);
        }

        public static object GetValue(object obj, string prpName)
        {
            const BindingFlags pFlag = BindingFlags.Public |
                                       BindingFlags.NonPublic |
                                       BindingFlags.SetProperty |
                                       BindingFlags.GetProperty |
                                       BindingFlags.Instance;
            PropertyInfo objPropInfo = obj.GetType().GetProperty(prpName, pFlag);
            if (objPropInfo == null)
                return null;
            return objPropInfo.GetValue(obj, null);
        }
    }

    public class AccessorException : Exception
    {
        public AccessorException()
            : base("Свойство недоступно на чтение/запись")
        {
        }
    }
}
