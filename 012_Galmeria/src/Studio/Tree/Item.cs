using System.Collections.Generic;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using System;
using System.ComponentModel;
using Galmeria.Reflection;

namespace Galmeria.Studio.Tree
{

  /// <summary>
  /// Represents base item class
  /// </summary>
  [Serializable] [ItemSerializable(Name="Item")]
  public class Item : IItem, ICategoryProvider, INotifyPropertyChanged, ICategoryUtilsProvider
  {
    #region width virtual properties;
    /// <summary>
    /// Handlers are not serialized, so after deserialization the event starts with no subscribers.
    /// </summary>
    [NonSerialized]
    EventHandler _CategoryChanged;

    /// <summary>
    /// Sets <see cref="Category"/> changed event.
    /// </summary>
    public event EventHandler CategoryChanged
    {
      add
      {
        EventHandler el;
        EventHandler value2;
        // Delegates are immutable, so Combine builds a new list. The compare-exchange retries if
        // another thread replaced the field between the read and the write, so no subscription is
        // lost.
        do {
          el = _CategoryChanged;
          value2 = (EventHandler)Delegate.Combine(el, value);
        } while (System.Threading.Interlocked.CompareExchange(ref _CategoryChanged, value2, el) != el);
      }
      remove
      {
        EventHandler el;
        EventHandler value2;
        // Same retry loop as in add, so a concurrent add or remove is not overwritten.
        do {
          el = _CategoryChanged;
          value2 = (EventHandler)Delegate.Remove(el, value);
        } while (System.Threading.Interlocked.CompareExchange(ref _CategoryChanged, value2, el) != el);
      }
    }

    ApplicationTypeEnum[] _application;
    ApplicationTypeEnum[] _exceptApplication;

    /// <summary>
    /// Return app visible state. Fo example, can't be visible in designer
    /// </summary>
    public bool IsApplicationVisible
    {
      get
      {
        // With no application type set, every item is visible and both lists are ignored.
        if (string.IsNullOrEmpty(ApplicationInformation.AppType)) return true;
        // A null Application list means no restriction. A non-null empty list hides the item in
        // every application type.
        if (Application != null)
        {
          var contains = false;
          foreach (var item in Application)
            if (item == ((ApplicationTypeEnum)EnumManager.GetValueForString(typeof(ApplicationTypeEnum), ApplicationInformation.AppType)))
            {
              contains = true;
              break;
            }
          if (!contains) return false;
        }
        // ExceptApplication is checked after Application, so a type in both lists ends up hidden.
        if (ExceptApplication != null)
          foreach (var item in ExceptApplication)
            if (item == ((ApplicationTypeEnum)EnumManager.GetValueForString(typeof(ApplicationTypeEnum), ApplicationInformation.AppType))) return false;
        return true;
      }
    }

    public virtual int Version
    { 
      get 
      {
        return 1;
      } 
    }

    #endregion

    #region IItem Members

    internal IItemComposite _Parent;

    /// <summary>
    /// Gets or sets parent for item.
    /// </summary>
    /// <value>Parent item.</value>
    public IItemComposite Parent
    {
      get
      {
        return _Parent;
      }

      set
      {
        // Reassigning the same parent does nothing, so the item is not removed and re-added.
        if (ReferenceEquals(_Parent, value))
          return;
        if (_Parent != null)
          _Parent.Children.Remove(this);
        // For a non-null parent, _Parent is not assigned here; only the Children.Add call can
        // update it.
        if (value != null)
          value.Children.Add(this);
        else
          _Parent = null;
      }
    }

    /// <summary>
    /// Create new instance of item and copy all properties from this item.
    /// </summary>
    /// <returns>
    /// New instance of IItem.
    /// </returns>
    public virtual IItem Copy()
    {
      // CreateItem must return an Item, otherwise item is null and the next line throws.
      var item = CreateItem() as Item;
      item.Name = Name;
      item.Text = Text;
      item.Category = Category;
      item.Description = Description;
      item.ExpandedImage = ExpandedImage;
      item.Image = Image;
      // Arrays are reference types, so the copy shares the same Application and ExceptApplication
      // arrays as the source.
      item.Application = Application;
      item.ExceptApplication = ExceptApplication;
      return item;
    }

    protected virtual IItem CreateItem()
    {
      // Needs a public parameterless constructor on the runtime type, or Activator throws.
      return Activator.CreateInstance(GetType()) as IItem;
    }

    public virtual List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
      return new List<ContextMenuCommandItem>();
    }

    public string FullPathText
    {
      get
      {
        if (Parent == null)
          return Text;
        // Builds the path recursively from the root. For example, a parent with text "Root" and an
        // item with text "Node" give "Root\Node".
        return string.Format("{0}\\{1}", Parent.FullPathText, Text);
      }
    }


    /// <summary>
    /// Alternative version of context menu. Suport categories.
    /// </summary>
    public virtual IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly,string currentCategory)
    {
      return new List<ContextMenuCommandItem>();
    }

    /// <summary>
    /// Gets or sets item name.
    /// </summary>
    /// <value>Item name.</value>
    [ItemPropertySerializable]
    public virtual string Name 
    {
      get
      {
        return name;
      }
      set
      {
        // Unchanged values raise no notification.
        if (name == value)
          return;
        name = value;
        OnNameChanged();
      }
    }

    protected virtual void OnNameChanged()
    {
      InvokePropertyChanged("Name");
    }


    /// <summary>
    /// Gets or sets item display name.
    /// </summary>
    /// <value>Item display name.</value>
    [ItemPropertySerializable]
    public virtual string Text 
    {
      get
      {
        return text;
      }

      set
      {
        if (text == value)
          return;
        text = value;
        OnTextChanged();
      }
    }

    protected virtual void OnTextChanged()
    {
      InvokePropertyChanged("Text");
    }


    /// <summary>
    /// Gets or sets item category.
    /// </summary>
    /// <value>Item category.</value>
    [ItemPropertySerializable]
    public virtual string Category 
    {
      get
      {
        return category;
      }

      set
      {
        if (category == value)
          return;
        category = value;
        OnCategoryChanged();
      }
    }

    protected virtual void OnCategoryChanged()
    {
      InvokePropertyChanged("Category");
      // PropertyChanged is raised before CategoryChanged.
      if (_CategoryChanged != null)
        _CategoryChanged(this, EventArgs.Empty);
    }


    /// <summary>
    /// Gets or sets item tab.
    /// </summary>
    /// <value>Item tab.</value>
    [ItemPropertySerializable]
    public virtual string Tab 
    {
      get
      {
        return tab;
      }

      set
      {
        if (tab == value)
          return;
        tab = value;
      }
    }

    /// <summary>
    /// Gets or sets application types in which item is visible.
    /// </summary>
    public ApplicationTypeEnum[] Application
    {
      get
      {
        return _application;
      }

      set
      {
        _application = value;
      }
    }

    /// <summary>
    /// Gets or sets application types in which item is hidden.
    /// </summary>
    public ApplicationTypeEnum[] ExceptApplication
    {
      get
      {
        return _exceptApplication;
      }

      set
      {
        _exceptApplication = value;
      }
    }

    /// <summary>
    /// Gets or sets item description.
    /// </summary>
    /// <value>Item description.</value>
    [ItemPropertySerializable]
    public virtual string Description
    {
      get
      {
        return description;
      }

      set
      {
        // Unlike Name and Text, this setter raises a notification even when the value is
        // unchanged.
        description = value;
        OnDescriptionChanged();
      }
    }

    protected virtual void OnDescriptionChanged()
    {
      InvokePropertyChanged("Description");
    }

    /// <summary>
    /// Gets or sets item image.
    /// </summary>
    /// <value>Item image.</value>
    public virtual Enum Image
    {
      get
      {
        return image;
      }

      set
      {
        // Enum is a reference type, so == compares boxed instances; the same value in a different
        // box still counts as a change.
        if (image == value)
          return;
        image = value;
        OnImageChanged();
      }
    }

    protected virtual void OnImageChanged()
    {
      InvokePropertyChanged("Image");
    }

    /// <summary>
    /// Gets or sets expanded item image.
    /// </summary>
    /// <value>Item image.</value>
    public virtual Enum ExpandedImage
    {
      get
      {
        return expandedImage;
      }

      set
      {
        // Raises no notification.
        expandedImage = value;
      }
    }

    protected CwColor textColor = GalvaRio.Utils.SystemColors.ControlTextBrushColor;

    /// <summary>
    /// Gets or sets text color.
    /// </summary>
    /// <value>Text color.</value>
    public virtual CwColor TextColor
    {
      get
      {
        return textColor;
      }

      set
      {
        textColor = value;
        OnTextColorChanged();
      }
    }

    protected virtual void OnTextColorChanged()
    {
      InvokePropertyChanged("TextColor");
    }

    /// <summary>
    /// Called when item freed.
    /// </summary>
    public virtual void OnFree()
    {
    }

    /// <summary>
    /// Gets the item main parent.
    /// </summary>
    ///<value>Main parent.</value>
    /// <remarks>
    /// Parent item can have another parents.
    /// Looking throw all parents and return main parent. If parent is empty returns self.
    /// Example:
    /// 
    /// MainParent
    ///   |
    ///Parent---|
    ///   |     |
    ///   |   Parent---|
    ///   |     |      |
    ///   |     |    Item(Called MainParent)
    /// </remarks>
    public virtual IItemComposite MainParent
    {
      get
      {
        // At the root the item returns itself, or null if it is not an IItemComposite.
        if (Parent == null)
          return this as IItemComposite;
        return Parent.MainParent;
      }
    }

    #endregion

    /// <summary>
    /// Initialize <see cref="Item"/> class.
    /// </summary>
    public Item()
    {
      DiagnosticsService.AddRef(this);

      // Done in the base constructor so every ICheckable subclass reports CheckedChanged as an
      // "IsChecked" property change.
      var ichk = this as ICheckable;
      if (ichk != null)
        ichk.CheckedChanged += (sender, e) => { InvokePropertyChanged("IsChecked"); };
    }

    /// <summary>
    /// Initialize <see cref="Item"/> class with data same as <paramref name="item"/> param.
    /// </summary>
    /// <param name="item"> <see cref="Item"/> which data initialize.</param>
    /// <exception cref="ArgumentNullException"> If <paramref name="item"/> is null. </exception>
    public Item(Item item) : this()
    {
      // this() has already run, so AddRef and the ICheckable hookup happen before this null check.
      if (item == null)
        throw new ArgumentNullException();

      // Fields are assigned directly, so no change notifications are raised while copying.
      name = item.name;
      category = item.category;
      description = item.description;
      image = item.image;
      text = item.text;
      textColor = item.textColor;
    }

    #region ICategoryUtilsProvider Members

    /// <summary>
    /// Lets outside code raise the category notifications without changing Category.
    /// </summary>
    void ICategoryUtilsProvider.OnCategoryChanged()
    {
      OnCategoryChanged();
    }

    #endregion


    #region INotifyPropertyChanged Members
    [NonSerialized]
    PropertyChangedEventHandler _PropertyChanged;

    /// <summary>
    /// Sets the property changed event.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        PropertyChangedEventHandler el;
        PropertyChangedEventHandler value2;
        do {
          el = _PropertyChanged;
          value2 = (PropertyChangedEventHandler)Delegate.Combine(el, value);
        } while (System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, el) != el);
      }
      remove
      {
        PropertyChangedEventHandler el;
        PropertyChangedEventHandler value2;
        do {
          el = _PropertyChanged;
          value2 = (PropertyChangedEventHandler)Delegate.Remove(el, value);
        } while (System.Threading.Interlocked.CompareExchange(ref _PropertyChanged, value2, el) != el);
      }
    }

    /// <summary>
    /// name starts as null while the other strings start as "".
    /// </summary>
    protected string name;
    protected string text = "";
    protected string category = "";
    protected string tab = "";
    protected string description = "";
    protected Enum image;
    protected Enum expandedImage;

    /// <summary>
    /// Raises the <see cref="PropertyChanged"/> event.
    /// </summary>
    /// <param name="propName">Name of the property.</param>
    public void InvokePropertyChanged(string propName)
    {
      if (_PropertyChanged != null)
        _PropertyChanged(this, new PropertyChangedEventArgs(propName));
    }

    #endregion

  }
}
