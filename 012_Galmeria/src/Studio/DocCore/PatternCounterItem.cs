/*
 * Defines a serializable pattern item for a counter, with a name, a description and a start value,
 * plus a lazily built CounterItem view that exposes the counter to masks. The view has two mask
 * fields sharing one running count: [Name] reads the current value, and [Name+] adds one and then
 * reads it. Setting StartPrp drops the cached view, so the next read of Counter starts over from
 * the new Start. Renaming updates Name and then walks the parent's subtree so that every column
 * rebuilds its document output mask with the new counter name.
 */
using System;
using System.Collections.Generic;
using Galmeria.Design;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
  [ItemSerializable]
  public class PatternCounterItem : Item
  {
    /// <summary>
    /// Cached view created by Counter and cleared by the StartPrp setter.
    /// </summary>
    private CounterItem _counter;

    public PatternCounterItem()
    {
      Text = "Счетчик";
      Image = Images.Counter;
    }

    /// <summary>
    /// Описание счетчика
    /// </summary>
    [PropertyOrder(1)]
    [ItemPropertySerializable]
    [Galmeria.Reflection.Property(Text = "Описание")]
    public override string Description
    {
      get
      {
        return base.Description;
      }
      set
      {
        base.Description = value;
        // Text is built from Name and Description, so a change to either one raises a text change.
        OnTextChanged();
      }
    }

    /// <summary>
    /// Обозначение счетчика
    /// </summary>
    [Property(Text = "Обозначение счетчика", EditorType = typeof(RenameEditor))]
    [PropertyOrder(2)]
    [ItemPropertySerializable]
    public override string Name
    {
      get
      {
        return base.Name;
      }
      set
      {
        base.Name = value;
        OnTextChanged();
      }
    }

    public string NameRenameDescription
    {
      get { return string.Format("для колонки документа \"{0}\"", Text); }
    }

    /// <summary>
    /// Mask parts that refer to this counter hold its value item, and that item's Name reads
    /// through the CounterItem to this item's Name. Setting Name first therefore lets each column's
    /// rebuild write the new name, turning [N] into [M].
    /// </summary>
    public void RenameName(string oldValue, string newValue)
    {
      PatternItem patternItem = Parent as PatternItem;
      Name = newValue;
      RenameNameRecursive(patternItem, oldValue, newValue);
    }

    /// <summary>
    /// Depth-first walk: each column rebuilds its output mask, and every composite child, whether
    /// or not it is a column, is searched in turn.
    /// </summary>
    private void RenameNameRecursive(IItemComposite composite, string oldValue, string newValue)
    {
      foreach (IItem item in composite.Children)
      {
        PatternTableColumnItem columnItem = item as PatternTableColumnItem;
        if (columnItem != null)
        {
          columnItem.PutTogetherDocumentOutputMaskFromParts();
        }
        IItemComposite compositeItem = item as IItemComposite;
        if (compositeItem != null)
        {
          RenameNameRecursive(compositeItem, oldValue, newValue);
        }
      }
    }

    /// <summary>
    /// Начальное значение счетчика
    /// </summary>
    [ItemPropertySerializable]
    public int Start { get; set; }

    /// <summary>
    /// One-based view of the stored Start, which is the value that gets serialized: entering 5
    /// stores Start as 4, and reading gives back 5.
    /// </summary>
    [Galmeria.Reflection.Property(Text = "Начальное значение счетчика")]
    [PropertyOrder(3)]
    public int StartPrp
    {
      get { return Start + 1; }
      set
      {
        Start = value - 1;
        // Without this, an existing view would keep counting from the old start value.
        _counter = null;
      }
    }

    public override string Text
    {
      get { return string.Format("Счетчик [{0}]: {1}", Name, Description); }
    }

    public override string Category
    {
      get { return "Счетчики"; }
    }

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
      List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>();
      ContextMenuCommandItem removeCounter = new ContextMenuCommandItem("Удалить счетчик");
      removeCounter.Image = Images.Delete;
      removeCounter.ClickDelegate = RemoveCounterClick;
      removeCounter.DisplayStyle = ItemDisplayStyle.Image;
      list.Add(removeCounter);
      return list;
    }

    private void RemoveCounterClick(MenuItemClickEventArgs eventArgs)
    {
      Parent.Children.Remove(this);
    }

    /// <summary>
    /// Built on first read and then reused, so the running count lasts as long as the cached
    /// instance.
    /// </summary>
    public CounterItem Counter
    {
      get
      {
        if (_counter == null)
        {
          _counter = new CounterItem(this);
        }
        return _counter;
      }
    }

    /// <summary>
    /// Composite that holds the value field and the increment field; both read and change the
    /// shared _countValue, and its text and name come from the owning counter item.
    /// </summary>
    public class CounterItem : ItemComposite
    {
      private readonly PatternCounterItem _patternCounterItem;
      private int _countValue;

      public CounterItem(PatternCounterItem patternCounterItem)
      {
        _patternCounterItem = patternCounterItem;
        CounterValueItem valueCounter = new CounterValueItem();
        Children.Add(valueCounter);
        CounterIncrementItem incrementCounter = new CounterIncrementItem();
        Children.Add(incrementCounter);
        // Copied only once, so a later change to Start reaches the count only through a new
        // instance.
        _countValue = _patternCounterItem.Start;
      }

      public CounterValueItem Value
      {
        get { return GetChild<CounterValueItem>(); }
      }

      public CounterIncrementItem Increment
      {
        get { return GetChild<CounterIncrementItem>(); }
      }

      public override string Text
      {
        get { return _patternCounterItem.Text; }
      }

      public override string Name
      {
        get { return _patternCounterItem.Name; }
      }

      public override Enum Image
      {
        get
        {
          return _patternCounterItem.Image;
        }
        // The stored value is never read back, because the getter returns the owner's image.
        set
        {
          base.Image = value;
        }
      }

      /// <summary>
      /// Mask field written as [Name]; reading Value returns the current count and does not change
      /// it.
      /// </summary>
      public class CounterValueItem : Item, IMaskField
      {
        public CounterValueItem()
        {
          Image = Images.Counter2;
        }

        public override string Text
        {
          get { return string.Format("[{0}] - Текущее значение", Name); }
        }

        public override string Name
        {
          // Parent is the CounterItem, whose Name is the owner's Name, so renaming the owner also
          // renames this field.
          get { return Parent.Name; }
        }

        public virtual int Value
        {
          get
          {
            CounterItem counter = Parent as CounterItem;
            return counter._countValue;
          }
        }

        /// <summary>
        /// Sets the count to StartPrp - 1, which equals Start: with Start 4 the count becomes 4,
        /// and the next increment read returns 5.
        /// </summary>
        public void ResetCounter()
        {
          CounterItem counter = Parent as CounterItem;
          counter._countValue = counter._patternCounterItem.StartPrp - 1;
        }

        public string PathName
        {
          get { return Name; }
        }

        public string Suffix
        {
          get { return "]"; }
        }

        public string Prefix
        {
          get { return "["; }  
        }
      }

      /// <summary>
      /// Mask field written as [Name+], because Name adds a plus sign to the counter's name.
      /// </summary>
      public class CounterIncrementItem : CounterValueItem
      {
        public override string Text
        {
          get { return string.Format("[{0}] - Увеличить значение", Name); }
        }

        public override string Name
        {
          get { return Parent.Name + "+"; }
        }

        public override int Value
        {
          get
          {
            CounterItem counter = Parent as CounterItem;
            // The count is raised before it is read: at a count of 4 this read returns 5, and
            // later plain value reads also return 5 until the next increment.
            counter._countValue++;
            return base.Value;
          }
        }
      }
    }
  }
}
