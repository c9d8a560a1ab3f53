using System;
using System.Collections.Generic;
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Reflection
{
    /// <summary>
    /// What ItemSerializer knows of one serializable class: its element name, display texts and
    /// the properties it writes (sorted by name). Built by ItemReflectorBuilder and kept in
    /// SerializableItemTypeCache.
    /// </summary>
    public class SerializableItemType : IObjectProvider<Type>
    {
        private readonly List<PropertyInfo> _properties = new List<PropertyInfo>();

        public string Name { get; set; }
        public string Text { get; set; }
        public string Category { get; set; }
        public string Tab { get; set; }
        public string Description { get; set; }
        public object Image { get; set; }

        public List<PropertyInfo> Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// The class described.
        /// </summary>
        public Type Object { get; set; }
    }
}
