/*
 * Marker for a property or field, allowed once and inherited by derived members.
 */
using System;

namespace Galmeria.Platform.ModuleBase
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class NotCheckedFieldOrPropCwComponentAttribute : Attribute
    {
    }
}
