/*
 * Attaches an integer order to a property; values may repeat, since DocPattern gives several of
 * its properties order 1.
 */
using System;

namespace Galmeria.Reflection
{
    [AttributeUsageAttribute(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int _order;
        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }

        public int Order { get { return _order; } }

    }
}
