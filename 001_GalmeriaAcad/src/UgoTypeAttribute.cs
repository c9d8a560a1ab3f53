/*
 * Class attribute that tags a UGO type with an id, name, display text, version and visibility
 * flags. GetText reads that display text from any object's type.
 */
using System;
using System.Reflection;



namespace Galmeria.Acad
{
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false)]
    public class UgoTypeAttribute:Attribute
    {
        object _Name;
        int _Id;
        /// <summary>
        /// Starts as an empty string, so Text falls back to Name only when Text is explicitly set
        /// to null.
        /// </summary>
        object _text="";
        int _Version=1;
        bool _isDo;
        bool _isVisibleInUgoEditor=true;
        public UgoTypeAttribute(int id):this()
        {
            _Id = id;
        }
        public UgoTypeAttribute()
        {
            this.IsShowInPropPage = true;
        }
        public object Name {get {return _Name;} set { _Name = value;} }
        public object Text { get { if (_text == null) return _Name; return _text; } set { _text = value; } }
        public int Id { get { return _Id; } set { _Id = value; } }
        public int Version { get { return _Version; } set { _Version = value; } }
        public bool IsDo { get { return _isDo; } set { _isDo = value; } }
        public bool IsVisibleInUgoEditor
        {
            get { return _isVisibleInUgoEditor; }
            // Hiding the type from the editor also hides it from the property page; setting it
            // back to true does not restore IsShowInPropPage.
            set {
                _isVisibleInUgoEditor = value;
                if (!_isVisibleInUgoEditor)
                    this.IsShowInPropPage = false;
            }
        }
        public bool IsShowInPropPage { get; set; }

        /// <summary>
        /// Returns empty for a null object, for a type without the attribute (inherited attributes
        /// are searched) and for a null Text. If only Name is set, Text is still empty, so the
        /// result is empty.
        /// </summary>
        public static string GetText(object o)
        {
            if (o == null) return "";
            var attributes = o.GetType().GetCustomAttributes(typeof(UgoTypeAttribute), true);
            if (attributes.Length == 0) return "";
            var t = ((UgoTypeAttribute)attributes[0]).Text;
            if (t == null)
                return "";
            return t.ToString();
        }
    }
}
