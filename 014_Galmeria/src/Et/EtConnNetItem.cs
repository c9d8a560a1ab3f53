/*
 * Models one node of a tree shown in a network view: each node keeps an untyped parent reference,
 * a mutable list of child nodes, a graph node in ItemObject, a separate object in PropertyObject,
 * and a display colour, image and text. Children are not linked back to their parent
 * automatically, so callers must set Parent on each child themselves.
 */
using Galmeria.Common.Nets;
using Galmeria.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Galmeria.Et
{
    public class EtConnNetItem
    {
        private string _text = string.Empty;
        private object _parent;
        /// <summary>
        /// Nodes start with the system window-text colour unless a caller sets ItemColor.
        /// </summary>
        private CwColor _itemColor = GalvaRio.Utils.SystemColors.WindowTextColor;
        private object _propertyObject;
        private List<EtConnNetItem> _connNetItems = new List<EtConnNetItem>();

        public EtConnNetItem()
        {
            // ItemObject is explicitly null after construction, so a node may exist with no
            // backing graph node.
            ItemObject = null;
        }

        public object Parent
        {
            get
            {
                return _parent;
            }
            set { _parent = value; }
        }

        /// <summary>
        /// The setter replaces the whole list, so references to the old list stop reflecting the
        /// node's children.
        /// </summary>
        public List<EtConnNetItem> Children
        {
            get
            {
                return _connNetItems;
            }
            set
            {
                _connNetItems = value;
            }
        }

        public INode ItemObject
        {
            get;
            set;
        }

        public object PropertyObject
        {
            get
            {
                return _propertyObject;
            }
            set
            {
                _propertyObject = value;
            }
        }



        public CwColor ItemColor
        {
            get
            {
                return _itemColor;
            }
            set
            {
                _itemColor = value;
            }
        }

        public Enum ItemImage
        {
            get;
            set;
        }

        /// <summary>
        /// Virtual so that derived nodes can compute their caption instead of using the stored
        /// string.
        /// </summary>
        public virtual string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }
    }
}
