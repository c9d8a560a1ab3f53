/*
 * Property attribute, allowed once per property, that holds settings for a parent reference: the
 * related type, a private-reference flag, two filter flags and a main-image flag. Every value is
 * stored as given and nothing is validated. RelationType starts null and each flag starts false.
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
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DataFieldParentAttribute : PropertyAttribute
    {

        Type _relationType;

        public Type RelationType
        {
            get { return _relationType; }
            set { _relationType = value; }
        }

        bool _isPrivateRef;

        public bool IsPrivateRef
        {
            get { return _isPrivateRef; }
            set { _isPrivateRef = value; }
        }

        /// <summary>
        /// The explicit false initializer matches the default value for bool, so removing it
        /// changes nothing.
        /// </summary>
        bool _allowFilter = false;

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
        /// HasOwnFilter is independent of AllowFilter, and nothing here forces one when the other
        /// is set.
        /// </summary>
        bool _hasOwnFilter;

        public bool HasOwnFilter
        {
            get { return _hasOwnFilter; }
            set { _hasOwnFilter = value; }
        }

        /// <summary>
        /// Признак того , что данное поле является главной картинкой для объекта,
        /// и нужно показывать ее в первую очередь в списке картинок.
        /// </summary>
        public bool MainImage { get; set; }
    }
}
