/*
 * Plain holder for one context-menu entry of a data type: its text, an optional image and the
 * delegate to call on click. The shorter constructors chain into the full one.
 */
using System;
using Galmeria.Platform;
using System.Windows.Forms;
using Galmeria.Studio.Forms;

namespace Galmeria.Data
{
    public class DataTypeContextMenuItem
    {
        private string _text;
        private Enum _image;
        private DataTypeContextMenuItemDelegate _click;

        public DataTypeContextMenuItem() { }

        /// <summary>
        /// Image and Click are left null.
        /// </summary>
        public DataTypeContextMenuItem(string text) : this(text, null) { }
 
        /// <summary>
        /// Click is left null.
        /// </summary>
        public DataTypeContextMenuItem(string text, Enum image) : this(text, image, null) { }

        public DataTypeContextMenuItem(string text, Enum image, DataTypeContextMenuItemDelegate click)
        {
            _text = text;
            _image = image;
            _click = click;
        }

        public string Text 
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

        public Enum Image 
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value; 
            }
        }

        /// <summary>
        /// May be null when the item was built without a handler.
        /// </summary>
        public DataTypeContextMenuItemDelegate Click 
        {
            get
            {
                return _click;
            }
            set
            {
                _click = value; 
            }
        }


    }
}
