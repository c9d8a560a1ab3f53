/*
 * Narrows the database value list so a property offers the distinct values of the same-named field
 * from the table of the edited object's own type. No filter is applied, and the user may also type
 * values outside the list.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Galmeria.Data
{
    public class DbCurrentFieldValueListConverter<T> : DbValueListConverter<T>
    {
        protected override Type GetTableType(object inst, string propertyName)
        {
            return inst.GetType();
        }

        protected override string GetFieldName(object inst, string propertyName)
        {
            return propertyName;
        }

        protected override MethodInfo GetFilterMethod(object inst, string propertyName)
        {
            return null;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
