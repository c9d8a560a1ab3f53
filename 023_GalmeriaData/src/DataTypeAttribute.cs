/*
 * Class attribute, allowed once per class, that holds three flags and three optional Type settings
 * for a data type. Each Type is stored as given and is not checked.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DataTypeAttribute : ItemAttribute
    {
        public bool IsObsolete { get; set; }
        public bool IsMergeCategory { get; set; }

        /// <summary>
        /// Sets IsMergeCategory and IsSorted to false, which is also their default. IsObsolete
        /// stays false, and MenuProvider, Initializator and PreFilter stay null.
        /// </summary>
        public DataTypeAttribute()
        {
            IsMergeCategory = false;
            IsSorted = false;
        }
        public bool IsSorted { get; set; }
        public Type MenuProvider { get; set; }
        public Type Initializator { get; set; }
        public Type PreFilter { get; set; }
    }

}
