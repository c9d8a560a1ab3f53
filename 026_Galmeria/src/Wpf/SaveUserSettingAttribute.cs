/*
 * Marker attribute with no data, allowed once per property, with Inherited set to true.
 */
using System;

namespace Galmeria.Wpf
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class SaveUserSettingAttribute : Attribute
    {
        public SaveUserSettingAttribute()
        { }
    }
}
