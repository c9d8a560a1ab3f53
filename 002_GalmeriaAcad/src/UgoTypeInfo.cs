/*
 * Holds the reflected metadata for one UGO type: its type attribute, property attributes,
 * properties, fields, emitted accessors and creator. It also keeps nested UgoTypeInfo entries for
 * children, with their own attributes, properties and accessors.
 */
using Galmeria.Acad.Emit;
using System;
using System.Reflection;

namespace Galmeria.Acad
{
    internal class UgoTypeInfo
    {
        public Type type;
        public UgoTypeAttribute typeAttr;
        public UgoPropertyAttribute[] attrs;
        public PropertyInfo[] props;
        public DF_INFO[] fields;
        public IEmitPropAccessor[] accessors;
        public UgoTypeInfo[] children;
        public UgoPropertyAttribute[] child_attrs;
        public PropertyInfo[] child_props;
        public IEmitPropAccessor[] children_accessors;
        public IEmitCreator creator;
    }
}
