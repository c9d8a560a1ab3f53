/*
 * Attribute for properties that stores a tab name, empty by default and returned by ToString. It
 * also holds two ApplicationTypeEnum arrays, Application and ExceptApplication, without reading
 * them.
 */
using System;
using Galmeria.Studio;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyTabsAttribute : Attribute
    {
        private String _tabName = String.Empty;

        public String TabName
        {
            get { return _tabName; }
            set { _tabName = value; }
        }

        public ApplicationTypeEnum[] Application { get; set; }

        public ApplicationTypeEnum[] ExceptApplication { get; set; }

        public override string ToString()
        {
            return TabName;
        }
    }
}
