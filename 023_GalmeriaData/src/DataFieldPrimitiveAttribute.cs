/*
 * Property attribute, allowed once per property, for a primitive field. It holds a main flag, an
 * untyped default value, a maximum length, a filter flag, a main-image flag and a lazy-load flag.
 * Values are stored as given. HasDefaulValue is the only derived member.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;

namespace Galmeria.Data
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DataFieldPrimitiveAttribute : PropertyAttribute
    {
        bool _main;
        public bool Main {
            get { return _main; }
            set { _main = value; }
        }

        /// <summary>
        /// The value is stored untyped, and null stands for no default, so a default of null cannot
        /// be told apart from having no default.
        /// </summary>
        object _defaultValue = null;
        public object DefaultValue {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// True only when DefaultValue is non-null. For example, a default of boxed false still
        /// counts as present, and only leaving the value unset makes this false.
        /// </summary>
        public bool HasDefaulValue
        {
            get { return _defaultValue != null; }
        }

        /// <summary>
        /// Starts at -1 when no length is set, and the setter accepts any integer without a range
        /// check.
        /// </summary>
        int _maxLength = -1;
        public int MaxLength {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        bool _allowFilter =false;
        public bool AllowFilter
        {
            get
            {
                return _allowFilter;
            }
            set
            {
                _allowFilter = value;
            }
        }

        /// <summary>
        /// Признак того , что данное поле является главной картинкой для объекта,
        /// и нужно показывать ее в первую очередь в списке картинок.
        /// </summary>
        public bool MainImage { get; set; }

        public bool LazyLoad { get; set; }

    }
}
