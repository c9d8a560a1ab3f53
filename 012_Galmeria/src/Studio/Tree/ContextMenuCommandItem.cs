using System;
using System.ComponentModel;


namespace Galmeria.Studio.Tree
{
    /// <summary>
	/// Contains the information necessary to create a menu item that supports
	/// controlled containment of child menu items.
    /// 独立菜单项，支持子菜单创建
	/// </summary>
	public class ContextMenuCommandItem : ContextMenuCommandCollection, INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// 是否显示文本，不显示图片则显示文本
        /// </summary>
        public bool ShowText
        {
            // Computed on each read and never stored, so it follows later changes to Image without
            // any notification.
            get
            {
                // Text is shown only when there is no image, whatever DisplayStyle holds. An item
                // built without an image, e.g. new ContextMenuCommandItem("Open"), reports
                // ShowText as true.
                if (this.Image == null)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
		/// menu item checked state
        /// 菜单选中状态
		/// </summary>
		private bool _checked;

        /// <summary>
        /// menu item text label
        /// 菜单文本显示
        /// </summary>
        private string _text;

        /// <summary>
        /// 菜单ToolTip
        /// </summary>
        private string _toolTip;

        /// <summary>
        /// 菜单项类型，独立还是下拉
		/// </summary>
		private ContextMenuCommandItemType _commandType;

        /// <summary>
		/// The delegate to invoke when the item is clicked
        /// 菜单项点击事件
		/// </summary>

        private MenuItemClickDelegate _menuItemClickDelegate;

        /// <summary>
		/// Controls the way in which item text and images are displayed in a
		/// <see cref="ContextMenuCommandItem"/>.
        /// 菜单项文本是否显示
		/// </summary>
		private ItemDisplayStyle _displayStyle = ItemDisplayStyle.ImageAndText;


        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new <see cref="ContextMenuCommandItem"/> instance.
        /// </summary>
        public ContextMenuCommandItem()
        {
        }

        /// <summary>
        /// Constructs a new <see cref="ContextMenuCommandItem"/> instance using the specified data.
        /// </summary>
        /// <param name="text">menu item text.</param>
        public ContextMenuCommandItem(string text)
            : this(text, null, null)
		{
		}

        /// <summary>
        /// Constructs a new <see cref="ContextMenuCommandItem"/> instance using the specified data.
        /// </summary>
        /// <param name="text">menu item text.</param>
        /// <param name="image">menu item image.</param>
		public ContextMenuCommandItem(string text, Enum image)
            : this(text, image, null)
		{
		}

        /// <summary>
        /// Constructs a new <see cref="ContextMenuCommandItem"/> instance using the specified data.
        /// </summary>
        /// <param name="text">menu item text.</param>
        /// <param name="clickDelegate">event handler for menu item click.</param>

		public ContextMenuCommandItem(string text, MenuItemClickDelegate clickDelegate)
            : this(text, null, clickDelegate)
		{
		}

        /// <summary>
        /// Constructs a new <see cref="ContextMenuCommandItem"/> instance using the specified data.
        /// </summary>
        /// <param name="text">menu item text.</param>
        /// <param name="image">menu item image.</param>
        /// <param name="clickDelegate">event handler for menu item click.</param>

        public ContextMenuCommandItem(string text, Enum image, MenuItemClickDelegate clickDelegate)
		{
            // The tooltip starts as the label text. Setting Text later does not update ToolTip, so
            // assign both when the label changes.
            _text = _toolTip = text;
			// Assigned through the property so that ShowText sees the same value the constructor
			// was given.
			this.Image = image;
			_menuItemClickDelegate = clickDelegate;
		}
        #endregion

        #region Properties



        /// <summary>
        /// menu item text to set/get.
        /// </summary>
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

        /// <summary>
        /// menu item image to set/get.
        /// </summary>
        public Enum Image
        {
            // An enum key for the icon rather than an image object. Null means no icon, which
            // makes ShowText true.
            get;
            set;
        }


        /// <summary>
        /// event handler for menu item click  to set/get.
        /// </summary>
        public MenuItemClickDelegate ClickDelegate
        {
            get
            {
                return _menuItemClickDelegate;
            }
            set
            {
                _menuItemClickDelegate = value;
            }
        }

        /// <summary>
        /// menu item type to set/get.
        /// </summary>
        public ContextMenuCommandItemType CommandType
        {
            get
            {
                return _commandType;
            }
            set
            {
                _commandType = value;
            }
        }


        /// <summary>
        /// Controls the way in which item text and images are displayed in a
        /// <see cref="ContextMenuCommandItem"/> to set/get.
        /// </summary>
        public ItemDisplayStyle DisplayStyle
        {
            get
            {
                return _displayStyle;
            }
            set
            {
                _displayStyle = value;
            }
        }

        /// <summary>
        /// menu item checked state to set/get.
        /// </summary>
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
                // Raised on every assignment, even when the value is unchanged, so bound views
                // refresh each time Checked is set. Checked is the only property here that raises
                // PropertyChanged.
                this.OnPropertyChanged("Checked");
            }
        }

        /// <summary>
        /// whether clicking the menu item toggles its checked state, to set/get.
        /// </summary>
        public bool CheckOnClick
        {
            get;
            set;
        }




        /// <summary>
        /// menu item ToolTip to set/get.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Create a  drop down <see cref="ContextMenuCommandItem"/> 
        /// with the specified data.
        /// </summary>
        /// <param name="text">menu item text.</param>
        /// <param name="image">menu item image.</param>
        /// <param name="clickDelegate">event handler for menu item click.</param>
        /// <returns>a <see cref="ContextMenuCommandItem"/> instance.</returns>
        public override ContextMenuCommandItem CreateDropDownItem(string text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            return new ContextMenuCommandItem(text, image, clickDelegate)
            {
                CommandType = ContextMenuCommandItemType.DropDownItem,
                DisplayStyle = ItemDisplayStyle.ImageAndText,
            };
        }

        /// <summary>
        /// Create a <see cref="ContextMenuCommandItem"/> 
        /// with the specified data.
        /// </summary>
        /// <param name="text">menu item text.</param>
        /// <param name="image">menu item image.</param>
        /// <param name="clickDelegate">event handler for menu item click.</param>
        /// <returns>a <see cref="ContextMenuCommandItem"/> instance.</returns>
        public override ContextMenuCommandItem CreateMenuItem(string text, Enum image, MenuItemClickDelegate clickDelegate)
        {
            // The new item is unchecked, has no child entries and shows both image and text. The
            // caller adds it to a collection.
            return new ContextMenuCommandItem(text, image, clickDelegate)
            {
                CommandType = ContextMenuCommandItemType.MenuItem,
                DisplayStyle = ItemDisplayStyle.ImageAndText,
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers pass the exact property name, e.g. "Checked". A misspelt name raises the event,
        /// but views bound to that property do not refresh.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            // Copy the handler to a local first, so a subscriber removed on another thread between
            // the null check and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                // The handlers run on the calling thread, so views bound to this item should have
                // Checked set on the UI thread.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }

}
