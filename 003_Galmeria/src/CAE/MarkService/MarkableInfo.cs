using System;
using System.Collections.Generic;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;

namespace Galmeria.CAE.MarkService
{
    /// <summary>
    /// How the objects of one type (and variant) are marked: the mask, e.g. "Щ<Номер>", whose &lt;...&gt; parts name
    /// the type's [Markable] properties and whose other parts are copied as they are. Text, Mask and IsDoAutoMarking are
    /// the settings kept in the project's file.
    /// </summary>
    public class MarkableInfo
    {
        /// <summary>A [Markable] property of the type and its attribute.</summary>
        public class MarkFieldInfo
        {
            public MarkFieldInfo(PropertyInfo property, MarkableAttribute attribute)
            {
                MarkPropertyInfo = property;
                MarkAttribute = attribute;
            }

            public PropertyInfo MarkPropertyInfo { get; private set; }

            public MarkableAttribute MarkAttribute { get; private set; }

            /// <summary>The name a mask uses for the field: the attribute's text, else the property's name.</summary>
            public string Name
            {
                get
                {
                    string text = MarkAttribute == null || MarkAttribute.Text == null ? null : ResourceExtractor.ExtractString(MarkAttribute.Text);
                    return string.IsNullOrEmpty(text) ? MarkPropertyInfo.Name : text;
                }
            }
        }

        private readonly List<MarkFieldInfo> _fields = new List<MarkFieldInfo>();
        private readonly List<string> _parts = new List<string>();
        private readonly List<bool> _isValue = new List<bool>();

        [ColumnInfo(Name = "Text")]
        public string Text { get; set; }

        [ColumnInfo(Name = "Mask")]
        public string Mask { get; set; }

        [ColumnInfo(Name = "IsDoAutoMarking")]
        public bool IsDoAutoMarking { get; set; }

        public Type MarkType { get; set; }

        public string VariantId { get; set; }

        /// <summary>The number the next object marked automatically gets.</summary>
        public int ObjectCounter { get; set; }

        /// <summary>The mask's parts in order (see <see cref="IsValue"/>), after <see cref="ParseMask"/>.</summary>
        public List<string> Parts
        {
            get { return _parts; }
        }

        /// <summary>For each part: true when it names a field, false when it is literal text.</summary>
        public List<bool> IsValue
        {
            get { return _isValue; }
        }

        public void AddField(PropertyInfo property, MarkableAttribute attribute)
        {
            _fields.Add(new MarkFieldInfo(property, attribute));
        }

        /// <summary>The field a mask part names (by the attribute's text or the property's name), or null.</summary>
        public MarkFieldInfo GetProperty(string part)
        {
            return _fields.Find(f => f.Name == part || f.MarkPropertyInfo.Name == part);
        }

        public void ParseMask()
        {
            _parts.Clear();
            _isValue.Clear();
            foreach (MaskPart part in MaskPart.ParseMask(Mask ?? string.Empty, "<", ">"))
            {
                _parts.Add(part.Part);
                _isValue.Add(part.IsValue);
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>A type marked as another type is: its objects share that type's marking.</summary>
    public class MarkableInfoWrp : MarkableInfo
    {
        public MarkableInfo RealInfo { get; set; }
    }
}
