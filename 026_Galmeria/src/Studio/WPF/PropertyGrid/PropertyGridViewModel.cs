/*
 * Backs a property grid. For the selected ICustomTypeDescriptor it builds one PropertyViewModel
 * per PropertyDescriptor, groups them into PropertyCategory objects sorted by name, and shows or
 * hides each by a name filter and an optional tab. View models are cached per descriptor, so a
 * reload only refreshes values and visibility. A new selected object clears everything through
 * FullReload, which is deferred to the dispatcher. Rows report back through weak events: selection
 * changes keep a single row selected, and value changes schedule a reload and raise
 * PropertyValueChanged. The view model also follows an image provider to show a preview image.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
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
    internal class PropertyGridViewModel : INotifyPropertyChanged, IWeakEventListener
    {
        private string _filter;

        private ICustomTypeDescriptor _selectedItem;
        private PropertyGridValueChangedEventHandler _valueChanged;
        private PropertyViewModel _selectedProperty;
        private PropertyChangedEventHandler _propertyChanged;
        private ImageSource _previewImage;
        private bool _showPreview;
        private bool _showDescription = true;
        private bool _showToolbar = true;
        private List<ContextMenuCommandItem> _toolbarItems;
        /// <summary>
        /// Caches row view models by descriptor. The cache survives filter reloads, so hidden rows
        /// are reused instead of rebuilt, and only Clear empties it.
        /// </summary>
        private readonly Dictionary<MemberDescriptor, PropertyViewModel> _nodeFromDescriptor = new Dictionary<MemberDescriptor, PropertyViewModel>();
        /// <summary>
        /// The descriptor whose rows are loaded now. FullReload compares against it to skip work
        /// when the selection has not really changed.
        /// </summary>
        private ICustomTypeDescriptor _curLoaded;
        private IPropertyGridImageProvider _imageProvider;

        public PropertyGridViewModel()
        {
            DiagnosticsService.AddRef(this, typeof(PropertyGridViewModel));
            EditorManager = new EditorManager();

            // Categories are kept in name order by this comparer.
            Categories = new SortedObservableCoolection<PropertyCategory>((cat1, cat2) => Comparer<string>.Default.Compare(cat1.Name, cat2.Name));
        }

        public bool IsOnTab { get; set; }
        public string Tab { get; set; }

        public ObservableCollection<PropertyCategory> Categories { get; private set; }

        public string Filter
        {
            get { return _filter; }
            set
            {
                // Reload runs at once here, unlike the background reloads that follow a change of
                // selection or of a value.
                _filter = value;
                Reload();
                NotifyPropertyChanged("Filter");
            }
        }

        public ICustomTypeDescriptor SelectedItem
        {
            get { return _selectedItem; }

            set
            {
                if (ReferenceEquals(_selectedItem, value))
                    return;

                _selectedItem = value;
                NotifyPropertyChanged("SelectedItem");
                
                // The rebuild is queued at background priority. If several selections arrive
                // before it runs, the first queued FullReload loads the latest item, and the later
                // ones find _curLoaded already equal and do nothing.
                Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, FullReload);
                // The image provider and preview update right away, before the rows are rebuilt.
                RefreshImageProvider();
                SetDescriptionImage();
            }
        }

        private void SetDescriptionImage()
        {
            if (_imageProvider == null)
            {
                ShowPreview = false;
                return;
            }
            
            // The preview is shown only while a provider exists.
            ShowPreview = true;
            
            PreviewImage = _imageProvider.PropertyGridImage;
            
        }

        private void RefreshImageProvider()
        {
            IPropertyGridImageProvider imageProvider = null;

            var oneObject = SelectedItem as ObjectTypeDescriptor;

            if (oneObject != null)
            {
                // For a single object, the provider is the item object itself or, failing that,
                // the object it wraps.
                imageProvider = oneObject.ItemObject as IPropertyGridImageProvider ?? (oneObject.ItemObject != null ? oneObject.ItemObject.Object as IPropertyGridImageProvider : null);
            }

            var mergedInspector = SelectedItem as MergeTypeDescriptor;

            if (mergedInspector != null)
            {
                bool skipMerged = true;
                ImageSource previewImage = null;

                // For a merged selection, the preview is kept only if every provider found gives
                // the same image reference. The first different image clears skipMerged, stops the
                // loop and drops the provider. Otherwise imageProvider ends as whatever the last
                // ObjectTypeDescriptor gave, which may be null.
                foreach (var descriptor in mergedInspector.Descriptors)
                {
                    if(!skipMerged)
                        break;

                    var typeDescriptor = descriptor as ObjectTypeDescriptor;

                    if (typeDescriptor != null)
                    {
                        imageProvider = typeDescriptor.ItemObject as IPropertyGridImageProvider ?? (typeDescriptor.ItemObject != null ? typeDescriptor.ItemObject.Object as IPropertyGridImageProvider : null);

                        if (imageProvider != null)
                        {
                            if (previewImage != null && !ReferenceEquals(previewImage, imageProvider.PropertyGridImage))
                                skipMerged = false;
                            else
                                previewImage = imageProvider.PropertyGridImage;
                        }

                    }
                }

                if (!skipMerged)
                    imageProvider = null;
             }

            // Listeners move only when the provider really changes. Weak listening keeps the
            // provider from holding this view model alive, and removing the old listener stops its
            // image events.
            if (!ReferenceEquals(_imageProvider, imageProvider))
            {
                if(_imageProvider != null) PropertyGridImageChangedWeakEventManager.RemoveListener(_imageProvider, this);

                _imageProvider = imageProvider;

                if(_imageProvider != null) PropertyGridImageChangedWeakEventManager.AddListener(_imageProvider, this);
            }
        }

        public void ClearFilter()
        {
            Filter = null;
        }

        public void RefreshPropertyGrid()
        {
            // Queued at background priority, so several value changes in a row lead to reloads
            // after the current input is handled, not during it.
            Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, Reload);
        }

        private void FullReload()
        {
            if (ReferenceEquals(_curLoaded, SelectedItem))
                return;

            // Cleared before _curLoaded changes, so no row from the old object is reused for the
            // new one.
            Clear();
            _curLoaded = SelectedItem;
            Reload();
        }


        private void Reload()
        {
            if (SelectedItem == null)
            {
                Clear();
                return;
            }

            // A snapshot of every row in the categories. Rows matched again are removed from it;
            // those left over, filtered out or no longer offered, are hidden and reset.
            var wasvisible = new List<PropertyViewModel>(Categories.SelectMany(c => c.Properties));

            foreach (PropertyDescriptor propertyDescriptor in SelectedItem.GetProperties())
            {
                if (!PassesFilter(propertyDescriptor.DisplayName))
                    continue;
                
                PropertyViewModel viewModel;

                if (_nodeFromDescriptor.TryGetValue(propertyDescriptor, out viewModel))
                    wasvisible.Remove(viewModel);
                // AddNode either reloads the cached row for the current selection or creates a new
                // one.
                AddNode(propertyDescriptor);
            }

            foreach (var propertyViewModel in wasvisible)
            {
                propertyViewModel.IsVisible = false;
                propertyViewModel.Reset();
            }

            // Categories recompute their visibility only after all rows are settled.
            foreach (var propertyCategory in Categories)
            {
                propertyCategory.NotifyIsVisibleChanged();
            }
        }

        public event PropertyGridValueChangedEventHandler PropertyValueChanged
        {
            add { _valueChanged += value; }
            remove { _valueChanged -= value; }
        }

        public void InvokePropertyValueChanged(PropertyGridValueChangedEventArgs e)
        {
            var handler = _valueChanged;
            if (handler != null) handler(this, e);
        }

        public EditorManager EditorManager { get; private set; }

        private void Clear()
        {
            // Category objects stay; only their rows are removed.
            _nodeFromDescriptor.Clear();

            foreach (var category in Categories)
            {
                category.Properties.Clear();
                category.NotifyIsVisibleChanged();
            }
        }

        /// <summary>
        /// Matches the filter, ignoring case, at the start of the name or at any capital letter.
        /// For "BackgroundColor", "col" matches at the 'C' of "Color", but "ground" fails because
        /// its 'g' is lowercase. An empty or null filter passes everything.
        /// </summary>
        private bool PassesFilter(string name)
        {
            if (string.IsNullOrEmpty(Filter))
                return true;

            for (int i = 0; i < name.Length; i++)
            {
                if ((i == 0) || char.IsUpper(name[i]))
                {
                    if (string.Compare(name, i, Filter, 0, Filter.Length, true) == 0)
                        return true;
                }
            }

            return false;
        }

        private void AddNode(PropertyDescriptor propertyDescriptor)
        {
            // On a tab, custom descriptors that belong to another tab are skipped. Other
            // descriptor types always pass.
            if (IsOnTab && propertyDescriptor is CustomPropertyDescriptor &&(propertyDescriptor as CustomPropertyDescriptor).ItemProperty.Tab != Tab)
                return;
            PropertyViewModel viewModel;

            if (_nodeFromDescriptor.TryGetValue(propertyDescriptor, out viewModel))
            {
                // A cached row only reloads its values from the current selection.
                viewModel.Load(SelectedItem, propertyDescriptor, true);
            }
            else
            {
                viewModel = new PropertyViewModel(EditorManager);
                viewModel.Load(SelectedItem, propertyDescriptor, true);

                // Weak subscriptions keep the grid from holding rows alive. PropertyChanged drives
                // selection tracking, and InstanceValueChanged drives reloads.
                PropertyChangedWeakEventManager.AddListener(viewModel, this);
                
                InstanceValueChangedWeakEventManager.AddListener(viewModel, this);
                
                var category = GetCategory(viewModel);

                category.Properties.Add(viewModel);

                viewModel.PropertyCategory = category;
                _nodeFromDescriptor[propertyDescriptor] = viewModel;
            }

            viewModel.IsVisible = true;
            // The owning category is told at once, since this row may be its first visible one.
            viewModel.PropertyCategory.NotifyIsVisibleChanged();
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = sender as PropertyViewModel;

            if (viewModel != null)
            {
                // Only a row becoming selected is acted on. The deselections
                // ChangeSelectedProperty sets off are ignored here.
                if (e.PropertyName == "IsSelected" && viewModel.IsSelected)
                    ChangeSelectedProperty(viewModel);
            }

            if (viewModel != null)
            {
                // When a row gains children, they are subscribed too, so selecting a nested row
                // also goes through ChangeSelectedProperty.
                if (e.PropertyName == "HasChildren")
                {
                    foreach (var views in viewModel.Children)
                    {
                        PropertyChangedWeakEventManager.AddListener(views, this);
                    }
                }
            }
        }

        /// <summary>
        /// Selects the given row and clears IsSelected on every other row, at any depth, in all
        /// categories. Passing null deselects everything and leaves SelectedProperty null.
        /// </summary>
        private void ChangeSelectedProperty(PropertyViewModel property)
        {
            if (property != null && !property.IsSelected)
            {
                property.IsSelected = true;
            }

            foreach (PropertyCategory cat in Categories)
            {
                foreach (PropertyViewModel p in cat.Properties)
                {
                    ChangeSelectedProperty(p, property);
                }
            }

            _selectedProperty = property;
            NotifySelectedPropertyChanged();
        }

        private void ChangeSelectedProperty(PropertyViewModel currentProperty, PropertyViewModel changedProperty)
        {
            // Goes depth-first, so children are cleared before the row itself; only the chosen row
            // keeps its selection.
            foreach (PropertyViewModel p in currentProperty.Children)
            {
                ChangeSelectedProperty(p, changedProperty);
            }

            if (!ReferenceEquals(currentProperty, changedProperty))
            {
                currentProperty.IsSelected = false;
            }
        }

        public PropertyViewModel SelectedProperty
        {
            get { return _selectedProperty; }
            set { ChangeSelectedProperty(value); }
        }

        private void NotifySelectedPropertyChanged()
        {
            NotifyPropertyChanged("SelectedProperty");
        }

        private PropertyCategory GetCategory(PropertyViewModel viewModel)
        {
            // A linear search by name. A name not found creates a new category, which the sorted
            // collection puts in name order.
            foreach (var c in Categories)
            {
                if (c.Name == viewModel.Property.Category)
                {
                    return c;
                }
            }

            var newCategory = new PropertyCategory(viewModel.Property.Category);
            Categories.Add(newCategory);
            return newCategory;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        private void NotifyPropertyChanged(string name)
        {
            var evt = _propertyChanged;

            if (evt != null)
                evt(this, new PropertyChangedEventArgs(name));
        }

        public ImageSource PreviewImage
        {
            get { return _previewImage; }
            set
            {
                _previewImage = value;
                NotifyPropertyChanged("PreviewImage");
            }
        }

        public bool ShowPreview
        {
            get { return _showPreview; }

            set
            {
                _showPreview = value;
                NotifyPropertyChanged("ShowPreview");
            }
        }

        public bool ShowDescription
        {
            get { return _showDescription; }

            set
            {
                _showDescription = value;
                NotifyPropertyChanged("ShowDescription");
            }
        }

        public bool ShowToolbar
        {
            get
            {
                // The toolbar shows only if it is allowed and has at least one item.
                return _showToolbar && _toolbarItems != null && _toolbarItems.Count > 0;
            }
            set
            {
                _showToolbar = value;
                NotifyPropertyChanged("ShowToolbar");
            }
        }

        public List<ContextMenuCommandItem> ToolbarItems
        {
            get { return _toolbarItems; }

            set
            {
                _toolbarItems = value;
                // ShowToolbar is announced too, because its getter depends on the items.
                NotifyPropertyChanged("ShowToolbar");
                NotifyPropertyChanged("ToolbarItems");
            }
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedWeakEventManager))
            {
                // Property changes from rows and from their children all come through here.
                ViewModelOnPropertyChanged(sender, e as PropertyChangedEventArgs);
                return true;
            }

            if (managerType == typeof(InstanceValueChangedWeakEventManager))
            {
                var evnt = sender as PropertyViewModel;

                if (evnt != null)
                {
                    // Editing one value may change others, so the grid reloads in the background,
                    // and listeners get the descriptor of the edited property.
                    RefreshPropertyGrid();
                    InvokePropertyValueChanged(new PropertyGridValueChangedEventArgs() { PropertyDescriptor = evnt.Property });
                }

                return true;
            }

            if (managerType == typeof(PropertyGridImageChangedWeakEventManager))
            {
                // The provider's image changed, so the preview is read again.
                SetDescriptionImage();
                return true;
            }

            return false;

        }
    }
}
