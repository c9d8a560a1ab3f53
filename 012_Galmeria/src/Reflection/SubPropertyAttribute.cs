/*
 * Item attribute for properties and fields that adds a settable read-only flag.
 */
using System;

namespace Galmeria.Reflection
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SubPropertyAttribute : ItemAttribute
    {
        public bool IsReadOnly { get; set; }
    }
}
