/*
 * Value-type descriptor that holds a field's name, DF_Type, default value and index, all public
 * and mutable.
 */
using System;


namespace Galmeria.Acad
{
    public struct DF_INFO
    {
        public string Name;
        public DF_Type Type;
        public object DefVal;
        public int Index;
        public DF_INFO(string name, DF_Type type, object defVal, int index)
        {
            Name = name;
            Type = type;
            DefVal = defVal;
            Index = index;
        }
    }
}
