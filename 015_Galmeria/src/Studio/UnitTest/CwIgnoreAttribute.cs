/*
 * Attribute for a class or a method that is not inherited, with an optional reason text that stays
 * null when the parameterless constructor is used.
 */
using System;

namespace Galmeria.Studio.UnitTest
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple =false, Inherited = false)]
    public class CwIgnoreAttribute : Attribute
    {
        private string _reason;

        public string Reason { get { return _reason; } }

        public CwIgnoreAttribute()
        {
        }

        public CwIgnoreAttribute(string reason)
        {
            _reason = reason;
        }
    }
}
