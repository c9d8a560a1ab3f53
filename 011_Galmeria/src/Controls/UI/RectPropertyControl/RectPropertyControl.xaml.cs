/*
 * Shows one selected item in an items control, opens its property page and children, and refreshes
 * every loaded property grid when a grid value changes or when the selected object raises
 * PropertyChanged through a weak subscription. Toolbar buttons come from
 * ObjectToolbarSourceConverter and run their click inside a CommandStart scope. Children are
 * reordered by drag and drop within one parent. MouseDown starts the drag, OnDragOver picks and
 * highlights a top or bottom drop rectangle, RectItem_Drop performs the insert, and
 * DragSourceQueryContinueDrag restores the visuals. The handlers share _currentHiglightArea as the
 * drag state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.ComponentModel;
using Galmeria.Kit.RectPropertyControl;
using Galmeria.Platform;
using System.Windows.Media;
using System.CodeDom.Compiler;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Data;
using Galmeria.Studio.WPF.PropertyGrid;
using Galmeria.Utils;
using Galmeria.Platform.PlatformIfaces;
using Galmeria.Controls.UI;
using Galmeria.Wpf.WeekEventManagers;

namespace Galmeria.Controls.UI.RectPropertyControl
{
    public partial class RectPropertyControl : UserControl, IRectPropertyControl, Galmeria.Kit.IStructureComposePropertyCustomControl, IWeakEventListener
    {
        public RectPropertyControl()
        {
            DiagnosticsService.AddRef(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Clears the list first, so only one item is ever shown. A null item is still added to
        /// Items, but the page and children flags are set only for a real item.
        /// </summary>
        public void SelectItem(IRectPropertyItem item)
        {
            ResetControl();
            _itemsControl.Items.Add(item);

            if (item != null)
            {
                item.IsPropPageOpened = true;
                item.IsChildrenExpanded = true;
            }
        }

        private void ResetControl()
        {
            _itemsControl.Items.Clear();
        }

        /// <summary>
        /// Runs only for a Button whose DataContext is a RectPropertyGridButtonCommandItem. The
        /// click runs inside a CommandStart named from the target's runtime type, and the using
        /// block disposes that scope even if InvokeClick throws.
        /// </summary>
        private void _toolbarBtn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
                return;

            RectPropertyGridButtonCommandItem item = btn.DataContext as RectPropertyGridButtonCommandItem;
            if (item == null)
                return;

            object targetObj = item.SelectedObject;
            using (new CommandStart(item.GetLogCommandName(targetObj.GetType())))
            {
                item.InvokeClick(new RectPropertyGridButtonEventArg(targetObj, this));
            }
        }

        /// <summary>
        /// The subscription goes through PropertyChangedEventManager with an empty property name,
        /// so a change to any property of the object reaches ReceiveWeakEvent. Because the manager
        /// holds the control weakly, the source object does not keep the control alive.
        /// </summary>
        public void SelectObject(object itemObject)
        {
            this.SelectItem(itemObject as IRectPropertyItem);
            //Подписаться на изменение объекта
            INotifyPropertyChanged npcObj = itemObject as INotifyPropertyChanged;
            if (npcObj != null)
                PropertyChangedEventManager.AddListener(npcObj, this, string.Empty);
        }

        #region IRectPropertyControl
        public event EventHandler<EventArgs> PropertyChanged;
        public void InvokePropertyChanged(EventArgs e)
        {
            // Copies the delegate to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null to invoke.
            EventHandler<EventArgs> handler = PropertyChanged;
            if (handler != null) handler(this, e);
        }
        #endregion


        #region IStructureComposePropertyCustomControl Members

        public Images PropImage
        {
            get { return Images.Properties; }
        }

        public Images DragDropImage
        {
            get { return Images.MovePropertyControl; }
        }

        #endregion


        /// <summary>
        /// Holds the PropertyGridView instances that are currently loaded. The Loaded handler adds
        /// each one and the Unloaded handler removes it, so RefreshPropertyGrids touches only grids
        /// that are live in the tree.
        /// </summary>
        private List<PropertyGridView> _prpGrids = new List<PropertyGridView>();

        private void _propertyGrid_Loaded(object sender, RoutedEventArgs e)
        {
            _prpGrids.Add(sender as PropertyGridView);
        }

        private void _propertyGrid_Unloaded(object sender, RoutedEventArgs e)
        {
            _prpGrids.Remove(sender as PropertyGridView);
        }

        private void RefreshPropertyGrids()
        {
            foreach (PropertyGridView pgv in _prpGrids)
                pgv.RefreshPropertyGrid();
        }
        /// <summary>
        /// An edit in one grid triggers a refresh of every tracked grid, and then PropertyChanged
        /// is raised for listeners outside the control.
        /// </summary>
        private void _propertyGrid_PropertyValueChanged(object s, Galmeria.Studio.Forms.PropertyGridValueChangedEventArgs e)
        {
            RefreshPropertyGrids();
            InvokePropertyChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Handles only PropertyChangedEventManager deliveries, which come from the object
        /// subscribed in SelectObject. Returning false for any other manager reports the event as
        /// not handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager))
            {
                RefreshPropertyGrids();
                return true;
            }
            else
                return false;
        }

        private void Border_MouseEnter(object sender, MouseEventArgs e)
        {
            Border border = sender as Border;
            if (border == null)
                return;

            border.Background = new SolidColorBrush(Colors.LightSkyBlue);
        }

        private void Border_MouseLeave(object sender, MouseEventArgs e)
        {
            Border border = sender as Border;
            if (border == null)
                return;

            border.Background = new SolidColorBrush(Colors.Transparent);
        }

        private void TextMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Reacts only to a left double-click.
            if (e.ClickCount != 2 || e.ChangedButton != MouseButton.Left)
                return;

            TextBlock txt = sender as TextBlock;
            IRectPropertyItem item = txt.DataContext as IRectPropertyItem;
            if (item != null)
            {
                // Toggles both flags together. If either flag is true, both become false. If both
                // are false, both become true.
                bool isSel = !(item.IsPropPageOpened || item.IsChildrenExpanded);
                item.IsPropPageOpened = item.IsChildrenExpanded = isSel;
            }
        }

        /// <summary>
        /// Walks up visual parents starting from current itself. depth is the number of matches to
        /// skip: depth 0 returns the nearest T, including current, and depth 1 skips that match and
        /// returns the next one. A null start, or reaching the root, yields null.
        /// </summary>
        private static T FindAnchestor<T>(DependencyObject current, int depth) where T : DependencyObject
        {
            int i = 0;
            do
            {
                if (current is T)
                {
                    if (i < depth) i++; else return (T)current;
                }
                if (current is System.Windows.Media.Visual)
                    current = System.Windows.Media.VisualTreeHelper.GetParent(current);

            } while (current != null);
            return default(T);
        }
        private void DragArea_OnMouseEnter(object sender, MouseEventArgs e)
        {
            // The cursor override applies to the whole application, so the leave handler must
            // clear it again.
            Mouse.OverrideCursor = Cursors.SizeAll;
        }

        private void DragArea_InMouseLeave(object sender, MouseEventArgs e)
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Packages the item's DataContext keyed by its runtime type, plus the source element under
        /// "DragSource". OnDragOver and RectItem_Drop read both back. The handler dims the nearest
        /// Expander, turns the second Border ancestor red, clears any old highlight, and then
        /// DoDragDrop blocks until the drag ends.
        /// </summary>
        private void DragArea_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement fe = (FrameworkElement)sender;
            DataObject dataObject = new DataObject(fe.DataContext.GetType(), fe.DataContext);
            dataObject.SetData("DragSource", fe);
            fe.QueryContinueDrag += new QueryContinueDragEventHandler(DragSourceQueryContinueDrag);

            Expander ep = FindAnchestor<Expander>(fe, 0);
            ep.Opacity = 0.5;

            Border parentBorder = FindAnchestor<Border>(fe, 1);
            if (parentBorder != null)
            {
                parentBorder.BorderBrush = new SolidColorBrush(Colors.Red);
            }

            _currentHiglightArea = null;
            DragDrop.DoDragDrop(fe, dataObject, DragDropEffects.Move);
        }
        private void DragSourceQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Returns while any mouse button or modifier key is still held and Escape is not
            // pressed. The cleanup below therefore runs once, when everything is released or
            // Escape cancels the drag.
            if (e.KeyStates != DragDropKeyStates.None && !e.EscapePressed)
                return;

            FrameworkElement fe = sender as FrameworkElement;
            if (fe == null)
                return;

            Expander ep = FindAnchestor<Expander>(fe, 0);
            ep.Opacity = 1;

            Border parentBorder = FindAnchestor<Border>(fe, 1);
            if (parentBorder != null)
            {
                parentBorder.BorderBrush = new SolidColorBrush(Colors.Gray);
            }
            // Unsubscribes so the next MouseDown does not attach a second copy of this handler.
            fe.QueryContinueDrag -= new QueryContinueDragEventHandler(DragSourceQueryContinueDrag);
            if (_currentHiglightArea != null)
                SetDragAreaParams(_currentHiglightArea, true);
        }

        /// <summary>
        /// Clears the highlight first, so it disappears even when one of the checks below rejects
        /// the drop. A null _currentHiglightArea makes FindAnchestor return null, and the method
        /// then returns before the name comparison.
        /// </summary>
        private void RectItem_Drop(object sender, DragEventArgs e)
        {
            SetDragAreaParams(_currentHiglightArea, true);

            FrameworkElement fe = e.Data.GetData("DragSource") as FrameworkElement;
            if (fe == null)
                return;

            // The first Expander above the drag source is the item's own. The second is its
            // parent's, which gives the source parent.
            Expander ep = FindAnchestor<Expander>(fe, 1);
            if (ep == null)
                return;

            IRectPropertyItem sourceItem = e.Data.GetData(fe.DataContext.GetType()) as IRectPropertyItem;
            if (sourceItem == null)
                return;

            StackPanel dropArea = FindAnchestor<StackPanel>(_currentHiglightArea, 0);
            if (dropArea == null)
                return;

            IRectPropertyItem targetItem = dropArea.DataContext as IRectPropertyItem;
            if (targetItem == null || targetItem == sourceItem)
                return;

            IRectPropertyItem targetParent = ep.DataContext as IRectPropertyItem;

            // The nearest Expander above the drop StackPanel gives the target parent. The move is
            // allowed only when it is the same non-null item as the source parent.
            Expander oneStepTragetExp = FindAnchestor<Expander>(dropArea, 0);
            if (oneStepTragetExp == null)
                return;

            IRectPropertyItem oneStepTargetParent = oneStepTragetExp.DataContext as IRectPropertyItem;

            if (targetParent != oneStepTargetParent || targetParent == null)
                return;

            // The highlight can name a rectangle even when CanDrop returned false in OnDragOver,
            // so the drop checks again. A top rectangle inserts before the target and a bottom
            // rectangle inserts after it.
            if (_currentHiglightArea.Name == TopDropAreaName && targetParent.CanDropBefore(sourceItem, targetItem))
                targetParent.InsertChildBefore(sourceItem, targetItem);
            else
                if (_currentHiglightArea.Name == BottomDropAreaName && targetParent.CanDropAfter(sourceItem, targetItem))
                targetParent.InsertChildAfter(sourceItem, targetItem);
        }

        /// <summary>
        /// Holds the drop rectangle last chosen by OnDragOver. MouseDown resets it to null,
        /// RectItem_Drop reads its name, and both RectItem_Drop and the drag-end handler clear its
        /// stroke.
        /// </summary>
        private Rectangle _currentHiglightArea;
        private const string TopDropAreaName = "_topDropArea";
        private const string BottomDropAreaName = "_bottomDropArea";

        /// <summary>
        /// Accepts only StackPanels named "_dropArea" whose item is different from the dragged item
        /// and belongs to the same parent. It then picks the top or bottom rectangle by pointer
        /// height.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            FrameworkElement fe = e.Data.GetData("DragSource") as FrameworkElement;
            if (fe == null)
                return;

            IRectPropertyItem sourceItem = e.Data.GetData(fe.DataContext.GetType()) as IRectPropertyItem;
            if (sourceItem == null)
                return;

            StackPanel dropArea = sender as StackPanel;
            if (dropArea == null || dropArea.Name != "_dropArea")
                return;

            IRectPropertyItem targetItem = dropArea.DataContext as IRectPropertyItem;

            if (targetItem == null || targetItem == sourceItem)
                return;

            //Эту хитрую конструкцию проверки попадания производить нужно отсюда, т.к. нельзя сформировать какой либо что-то вроде черного списка, так
            //как можно перемещать только в рамках одного родителя
            Expander oneStepSourceExp = FindAnchestor<Expander>(fe, 1);
            if (oneStepSourceExp == null)
                return;

            IRectPropertyItem targetParent = oneStepSourceExp.DataContext as IRectPropertyItem;

            Expander oneStepTragetExp = FindAnchestor<Expander>(dropArea, 0);
            if (oneStepTragetExp == null)
                return;

            IRectPropertyItem oneStepTargetParent = oneStepTragetExp.DataContext as IRectPropertyItem;

            if (targetParent != oneStepTargetParent || targetParent == null)
                return;

            Point currPoint = e.GetPosition(dropArea);
            // Splits at half the height of the item's "Exp" expander. For example, with a height
            // of 40, step is 20: a pointer at Y 12 picks the top rectangle and a pointer at Y 25
            // picks the bottom one.
            double step = (dropArea.FindName("Exp") as Expander).ActualHeight / 2;

            System.Windows.Shapes.Rectangle currRect;
            if (currPoint.Y < step)
                currRect = dropArea.FindName(TopDropAreaName) as System.Windows.Shapes.Rectangle;
            else
                currRect = dropArea.FindName(BottomDropAreaName) as System.Windows.Shapes.Rectangle;

            // Resets the previous rectangle before switching, so at most one rectangle is drawn
            // highlighted.
            SetDragAreaParams(_currentHiglightArea, true);
            _currentHiglightArea = currRect;

            // The new rectangle is remembered either way, but it is drawn only when the parent
            // allows a drop on that side.
            if ((currPoint.Y < step && targetParent.CanDropBefore(sourceItem, targetItem))
                || (currPoint.Y >= step && targetParent.CanDropAfter(sourceItem, targetItem)))
            {
                SetDragAreaParams(currRect, false);
            }
        }

        /// <summary>
        /// isUsual true draws a transparent stroke with thickness 0. false draws a stroke 10 thick
        /// in HiglightColor. A null rect is ignored, so callers can pass _currentHiglightArea
        /// without checking it.
        /// </summary>
        private void SetDragAreaParams(Rectangle rect, bool isUsual)
        {
            if (rect == null)
                return;

            if (isUsual)
            {
                rect.StrokeThickness = UsualHeight;
                rect.Stroke = System.Windows.Media.Brushes.Transparent;
            }
            else
            {
                rect.StrokeThickness = DragOverHeight;
                rect.Stroke = new SolidColorBrush(HiglightColor);
            }
        }

        private const int DragOverHeight = 10;
        private const int UsualHeight = 0;
        /// <summary>
        /// Alpha 125 of 255 makes the highlight semi-transparent.
        /// </summary>
        private static readonly System.Windows.Media.Color HiglightColor =
            new System.Windows.Media.Color() { A = 125, R = 0, G = 204, B = 255 };
    }

    /// <summary>
    /// Builds toolbar items from every RectPropertyGridMenuProviderAttribute on the value's type,
    /// inherited ones included. Each provider is created through its parameterless constructor, and
    /// a provider that does not implement IRectPropertyGridMenuProvider is skipped. A null value
    /// gives an empty list.
    /// </summary>
    public class ObjectToolbarSourceConverter : IValueConverter
    {
        public static ObjectToolbarSourceConverter Instance = new ObjectToolbarSourceConverter();

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            List<RectPropertyGridButtonCommandItem> items = new List<RectPropertyGridButtonCommandItem>();
            if (value == null)
                return items;

            Attribute[] providerAttrs = value.GetType().GetCustomAttributes(typeof(RectPropertyGridMenuProviderAttribute), true) as Attribute[];
            foreach (RectPropertyGridMenuProviderAttribute providerAttr in providerAttrs)
            {
                IRectPropertyGridMenuProvider provider = Activator.CreateInstance(providerAttr.Provider) as IRectPropertyGridMenuProvider;
                if (provider != null)
                    items.AddRange(provider.GetToolStripItems(value));
            }

            return items;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way, so nothing is converted back.
            return null;
        }
    }


    public class ExpandButtonVisibilityConverter : IValueConverter
    {
        public static ExpandButtonVisibilityConverter Instance = new ExpandButtonVisibilityConverter();

        /// <summary>
        /// Anything other than a non-empty IList&lt;IRectPropertyItem&gt; hides the button. Hidden,
        /// unlike Collapsed, keeps the button's layout space.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IList<IRectPropertyItem> children = value as IList<IRectPropertyItem>;
            if (children == null || children.Count == 0)
                return Visibility.Hidden;

            return Visibility.Visible;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
