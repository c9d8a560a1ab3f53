/*
 * Hosts a property grid whose state lives in a PropertyGridViewModel used as DataContext, and
 * turns the objects to edit into descriptors for it. A single object goes through Select, which
 * reuses a weakly cached ObjectTypeDescriptor per instance. An array goes through SelectObjects,
 * which wraps each element in a fresh descriptor and merges them. Selection can also come from a
 * bound SelectedItems list, and replacing or changing that list reselects all of its content. When
 * the view model reports a new SelectedItem, the toolbar commands are rebuilt from attributes and
 * from any menu provider on the edited object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.PropertyGrid.Merge;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Wpf.WeekEventManagers;

namespace Galmeria.Studio.WPF.PropertyGrid
{
  public partial class PropertyGridView : IPropertyGridControl, IWeakEventListener
  {
    //создается при инициализации, используется для того, чтоб использовать однажды созданный
    //объект, а не создавать его постоянно.
    public static readonly DependencyProperty FirstColumnWidthProperty =
                DependencyProperty.Register("FirstColumnWidth", typeof(double), typeof(PropertyGridView), new PropertyMetadata((double)230));


    /// <summary>
    /// Descriptors are cached per object, told apart by reference, and held weakly, so unused
    /// descriptors can be collected.
    /// </summary>
    private readonly ConditionalWeakTable<object, WeakReference> _descriptors = new ConditionalWeakTable<object, WeakReference>();

    /// <summary>
    /// The view model is created and made DataContext before InitializeComponent, so bindings in
    /// the markup resolve against it, and every member that forwards to PropertyGrid relies on it
    /// being set here. Listening through the weak event manager keeps the view model from holding
    /// this view alive.
    /// </summary>
    public PropertyGridView()
    {
      DiagnosticsService.AddRef(this);
      PropertyGrid = new PropertyGridViewModel();
      DataContext = PropertyGrid;

      InitializeComponent();

      PropertyChangedWeakEventManager.AddListener(PropertyGrid, this);
    }

    /// <summary>
    /// Обработчик события ChangedProperty
    /// </summary>
    /// <param name="sender">объект, вызвавший событие</param>
    /// <param name="e">Event Handler</param>
    void PropertyGridPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Every SelectedItem change clears the toolbar first. The toolbar then stays empty when the
      // new item is null, lacks the attribute or has no edited objects, and only the first edited
      // object is used to build commands.
      if (e.PropertyName == "SelectedItem")
      {
        var selectedItem = PropertyGrid.SelectedItem;
        PropertyGrid.ToolbarItems = null;
        if (selectedItem != null)
        {
          //возвращает true, если для данного типа есть аттрибут PropPageButtonAttribute
          if (!PropPageButtonAttribute.IsSameType(selectedItem))
            return;

          var objs = ObjectTypeDescriptor.GetEditedObjects(selectedItem);
          if (objs.Count == 0)
          {
            PropertyGrid.ToolbarItems = null;
            return;
          }

          CreateToolbarItems(objs[0]);
        }
      }
    }

    internal void CreateToolbarItems(object obj)
    {
      // Commands defined by the attribute come first, and provider buttons are appended after
      // them.
      List<ContextMenuCommandItem> commands = PropPageButtonAttribute.GetToolStripItems(PropertyGrid.SelectedItem);

      var menuProvider = obj as IPropertyGridMenuProvider;
      if (menuProvider != null)
      {
        // The provider's buttons become toolbar commands whose click passes on the edited object and this grid.
        var objs = new List<object> { obj };
        foreach (var button in menuProvider.GetToolStripItems(objs))
        {
          // The lambda captures this local, so each command invokes the button it was made from.
          var source = button;
          commands.Add(new ContextMenuCommandItem(source.Text, source.Image,
            args => source.InvokeClick(new PropertyGridButtonEventArg(objs, this))));
        }
      }

      PropertyGrid.ToolbarItems = commands;
    }


    // Так как почти во всех приложениях, PropertyGrid находится не на главном окне,
    // а на более верхнем уровне, то, для правильной работы представления
    // необхоимо установить значение является ли это представление активным в окне
    private PropertyGridViewModel PropertyGrid { get; set; }

    #region Members

    public bool IsOnTab
    {
      // With no view model the view reports itself as on a tab and ignores writes.
      get { return PropertyGrid == null || PropertyGrid.IsOnTab; }
      set 
      { 
        if (PropertyGrid != null) 
          PropertyGrid.IsOnTab = value;
      }
    }

    // Свойство, определяющее текущую категорию свойств для PropertyGrid
    public string PropertyTab
    {
      // An empty string stands for no view model.
      get { return (PropertyGrid != null) ? PropertyGrid.Tab : string.Empty; }
      set 
      { 
        if (PropertyGrid != null) 
          PropertyGrid.Tab = value; 
      }
    }

    public double FirstColumnWidth
    {
      get { return (double)GetValue(FirstColumnWidthProperty); }
      set { SetValue(FirstColumnWidthProperty, value); }
    }

    public double TotalGridWidth
    {
      get { return _categoriesControl.ActualWidth; }
    }

    void ThumbDragDelta(object sender, DragDeltaEventArgs e)
    {
      // The first column is kept between 0 and 10 units short of the grid width. At width 230 and
      // grid width 300, a drag of +100 gives Min(330, 290) = 290, and a drag of -300 gives Max(0,
      // -70) = 0.
      double newWidth = Math.Min(FirstColumnWidth + e.HorizontalChange, _categoriesControl.ActualWidth - 10);
      FirstColumnWidth = Math.Max(0, newWidth);
    }


    public bool IsReadOnly { get; set; }

    public bool ShowDescription
    {
      get { return PropertyGrid.ShowDescription; }
      set { PropertyGrid.ShowDescription = value; }
    }

    public bool ShowToolbar
    {
      get { return PropertyGrid.ShowToolbar; }
      set { PropertyGrid.ShowToolbar = value; }
    }

    #endregion

    /// <summary>
    /// One static routed command is shared by every grid instance.
    /// </summary>
    public static RoutedCommand EditValueCommand
    {
      get { return _editValueCommand; }
    }

    readonly static RoutedCommand _editValueCommand = new RoutedCommand();

    /// <summary>
    /// Инициализирует компонент объектом.
    /// </summary>
    /// <param name="obj">объект, для которого устанавливаются свойства</param>
    public void SelectObjects(object[] obj,Type typeDescriptor)
    {
      // obj must not be null, and a null typeDescriptor falls back to ObjectTypeDescriptor.
      if (typeDescriptor == null)
        typeDescriptor = typeof(ObjectTypeDescriptor);

      // An empty array clears the selection, because Select(null) yields a null descriptor.
      if (obj.Length == 0)
      {
        Select(null);
      }
      else
      {
        var selection = new object[obj.GetLength(0)];
        

        int i = 0;
        var referenceImage = (ImageSource)null;
        var allSameImages = true;
				for (; i < obj.GetLength(0); ++i)
        {
					// The descriptor type is built by reflection with the element and IsReadOnly
					// as constructor arguments, so it needs a matching constructor or Activator
					// throws. These descriptors bypass the weak cache and are made anew on every
					// call.
					selection[i] = Activator.CreateInstance(typeDescriptor, obj[i], IsReadOnly);
          if (allSameImages)
          {
						var itemObj = obj[i];
						// An item wrapper without its own image is unwrapped to its inner Object
						// before the image check.
						if (itemObj is IItemObject && !(itemObj is IPropertyGridImageProvider))
						{
							IItemObject iObj = itemObj as IItemObject;
							itemObj = iObj.Object;
						}

						if (itemObj is IPropertyGridImageProvider)
						{
							var imageProvider = ((IPropertyGridImageProvider)itemObj);
							if (referenceImage != null && referenceImage != imageProvider.PropertyGridImage)
							{
								allSameImages = false;
							}
							else
							{
								referenceImage = imageProvider.PropertyGridImage;
							}
						}
          }
        }

        // Even a single element is wrapped in a MergeTypeDescriptor here, whereas Select hands
        // over the plain descriptor.
        PropertyGrid.SelectedItem = new MergeTypeDescriptor(selection, IsReadOnly);
      }
    }
    /// <summary>
    /// Инициализирует компонент объектом.
    /// </summary>
    /// <param name="obj">объект, для которого устанавливаются свойства</param>
    public void SelectObjects(object[] objs)
    {
      this.SelectObjects(objs, typeof(ObjectTypeDescriptor));
    }

    public void SelectObjects<T>(object[] objs) where T : ObjectTypeDescriptor
    {
      this.SelectObjects(objs, typeof(T));
    }

    public IList SelectedItems
    {
        get { return (IList)GetValue(SelectedItemsProperty); }
        set { SetValue(SelectedItemsProperty, value); }
    }

    /// <summary>
    /// The property is registered as attached, but the change callback only acts on a
    /// PropertyGridView.
    /// </summary>
    public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.RegisterAttached("SelectedItems", typeof(IList), typeof(PropertyGridView),
            new UIPropertyMetadata(null, SelectedItemsPropertyChanged));

    public static IList GetSelectedItems(DependencyObject obj)
    {
        return (IList)obj.GetValue(SelectedItemsProperty);
    }

    public static void SetSelectedItems(DependencyObject obj, IList value)
    {
        obj.SetValue(SelectedItemsProperty, value);
    }

    #region Прослушивание коллекции на измнение

    private static void SelectedItemsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      PropertyGridView pgView = d as PropertyGridView;
      if (pgView == null)
        return;

      // The old collection is detached first so a replaced list no longer drives this grid. A null
      // new value only detaches and leaves the current selection in place.
      if (e.OldValue != null)
      {
        INotifyCollectionChanged coll = e.OldValue as INotifyCollectionChanged;
        if (coll != null)
          System.Collections.Specialized.CollectionChangedEventManager.RemoveListener(coll, pgView);
      }

      if (e.NewValue != null)
      {
        INotifyCollectionChanged coll = e.NewValue as INotifyCollectionChanged;
        if (coll != null)
          System.Collections.Specialized.CollectionChangedEventManager.AddListener(coll, pgView);
        // The new list's contents are selected at once, without waiting for a change event.
        var list = e.NewValue as IList;
        if (list != null)
          pgView.SelectObjects(list.Cast<object>().ToArray());
      }
    }

    private void SelectedItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // Any add, remove or reset reselects the whole list and rebuilds a descriptor for each
      // element.
      var items = sender as IList;
      if (items == null)
        return;

      SelectObjects(items.Cast<object>().ToArray());
    }
    
    #endregion

    /// <summary>
    /// Returns null for null. Otherwise the descriptor is looked up by the object's reference. The
    /// table holds the object weakly and the descriptor only through a WeakReference, so a
    /// collected descriptor is rebuilt on the next call. A cached descriptor keeps the IsReadOnly
    /// value that was in force when it was made.
    /// </summary>
    private ObjectTypeDescriptor GetDescriptor(object obj)
    {
      if (obj == null)
      {
        return null;
      }

      WeakReference descriptor;
      if (!_descriptors.TryGetValue(obj, out descriptor))
      {
        descriptor = new WeakReference(new ObjectTypeDescriptor(obj, IsReadOnly), trackResurrection: false);
        _descriptors.Add(obj, descriptor);
      }

      if (!descriptor.IsAlive)
      {
        descriptor.Target = new ObjectTypeDescriptor(obj, IsReadOnly);
      }

      return descriptor.Target as ObjectTypeDescriptor;
    }

    /// <summary>
    /// Выбор и инициализация объекта.
    /// </summary>
    /// <param name="selectedItem">выбранный объект для PropertyGrid</param>
    public void Select(object selectedItem)
    {
      PropertyGrid.SelectedItem = GetDescriptor(selectedItem);
    }

    void EditorContainerGotFocus(object sender, RoutedEventArgs e)
    {
      TrySelectProperty(e.Source as FrameworkElement);
    }

    void DockPanelMouseDown(object sender, MouseButtonEventArgs e)
    {
      TrySelectProperty(e.Source as FrameworkElement);
    }


    # region IPropertyGridControl Members

    /// <summary>
    /// Focus entering an editor and a mouse press both route here. The element's DataContext
    /// decides which property row becomes selected, and elements bound to anything else are
    /// ignored.
    /// </summary>
    static void TrySelectProperty(FrameworkElement frameworkElement)
    {
      if (frameworkElement != null)
      {
        var property = frameworkElement.DataContext as PropertyViewModel;
        if (property != null)
          property.IsSelected = true;
      }
    }


    #region Members

    /// <summary>
    /// Handlers are attached straight to the view model's event, so the view model holds them
    /// strongly.
    /// </summary>
    public event PropertyGridValueChangedEventHandler PropertyValueChanged
    {
      add { PropertyGrid.PropertyValueChanged += value; }
      remove { PropertyGrid.PropertyValueChanged -= value; }
    }

    object IPropertyGridControl.SelectedObject
    {
      get { return PropertyGrid.SelectedItem; }
      // Setting goes through Select and so through the descriptor cache, while getting returns the
      // descriptor rather than the object that was set.
      set { Select(value); }
    }

    public PropertyDescriptor SelectedPropertyDescriptor
    {
      get
      {
        // Null when no property row is selected.
        if (PropertyGrid.SelectedProperty == null)
          return null;

        return PropertyGrid.SelectedProperty.Property;
      }
    }

    #endregion



    public object ParentForm{get; set; }
	
    #region Methods

    public void RefreshPropertyGrid()
    {
      PropertyGrid.RefreshPropertyGrid();
    }

    void IPropertyGridControl.SelectObject(IItemObject itemObject)
    {
      Select(itemObject);
    }

    #endregion

    #endregion

    void GridSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Shrinking the grid pulls the first column in so it stays 10 units short: a grid width of
      // 200 turns a column of 230 into 190. Growing the grid leaves the column unchanged.
      FirstColumnWidth = Math.Min(FirstColumnWidth, _categoriesControl.ActualWidth - 10);
    }

		void _toolbarBtn_Click(object sender, RoutedEventArgs e)
		{
			// Each toolbar button's DataContext is its ContextMenuCommandItem. Its delegate gets a
			// one-element list holding that item as IItem, or null if it is not one, and the grid
			// is refreshed afterwards.
			var button = sender as Button;
			if (button == null)
				return;

			((ContextMenuCommandItem)button.DataContext).ClickDelegate(new MenuItemClickEventArgs(new List<IItem>() { button.DataContext as IItem },
			  null));

			this.RefreshPropertyGrid();
		}

		#region IWeakEventListener Members

		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Both weak subscriptions made by this view arrive here and are told apart by manager
			// type. Any other manager is reported as not handled.
			if (managerType == typeof(PropertyChangedWeakEventManager))
			{
				PropertyGridPropertyChanged(sender, e as PropertyChangedEventArgs);
				return true;
			}

			if (managerType == typeof(System.Collections.Specialized.CollectionChangedEventManager))
			{
				SelectedItemsChanged(sender, e as NotifyCollectionChangedEventArgs);
				return true;
			}

			return false;
		}

		#endregion
  }

  public class ToolbarItemTemplateSelector : DataTemplateSelector
  {
    public DataTemplate SeparatorTemplate { get; set; }
    public DataTemplate ButtonTemplate { get; set; }

    /// <summary>
    /// Items must be ContextMenuCommandItem or the cast throws. Separators get SeparatorTemplate
    /// and every other kind gets ButtonTemplate.
    /// </summary>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      var contextMenuItem = (ContextMenuCommandItem)item;
      if (contextMenuItem.CommandType == ContextMenuCommandItemType.Separator)
        return SeparatorTemplate;

      return ButtonTemplate;
    }
  }
}
