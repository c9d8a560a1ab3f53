/*
 * Marks properties whose values SaveFormPositionSerializer saves and restores.
 */
using System;

namespace Galmeria.Wpf
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class SaveUserSettingAttribute : Attribute
    {

    }
}
