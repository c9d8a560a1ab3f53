/*
 * Pairs a reflected property with an integer order as a tree Item; both values are stored exactly
 * as given, with no checks or sorting here.
 */
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio
{
    public class ReportDataField : Item
    {
        private int order;
        private PropertyInfo property;

        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }

        public PropertyInfo Property
        {
            get
            {
                return property;
            }
            set
            {
                property = value;
            }
        }
    }
}
