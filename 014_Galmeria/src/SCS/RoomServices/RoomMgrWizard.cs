using System.Collections;
using System.Windows;
using System.Windows.Controls;
using Galmeria.Acad;

namespace Galmeria.SCS.RoomServices
{
  /// <summary>
  /// The room manager: the buildings with their floors and rooms, the rooms without a floor and
  /// the lighting areas as a tree, and the actions on them. The window closes with the chosen
  /// action in DlgResult and the contour picked in the tree in SelectedContour; the numerator
  /// carries the action out and shows the wizard again.
  /// </summary>
  public class RoomMgrWizard : Window
  {
    public enum DlgResultEnum
    {
      Cancel,
      AttachFloor,
      AttachCustomFloor,
      AttachManualCustomFloor,
      CALC_LIGHT,
      CalcLightPm,
    }

    private readonly TreeView _tree = new TreeView();
    private readonly Button _attachCustomFloor;
    private readonly Button _attachManualCustomFloor;
    private readonly Button _calcLight;
    private readonly Button _calcLightPm;
    private ScsRoomNumerator _numerator;

    public RoomMgrWizard()
    {
      Title = "Менеджер помещений";
      Width = 460;
      Height = 520;
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
      ShowInTaskbar = false;

      DockPanel root = new DockPanel { Margin = new Thickness(6) };
      StackPanel buttons = new StackPanel { Margin = new Thickness(6, 0, 0, 0) };
      DockPanel.SetDock(buttons, Dock.Right);
      buttons.Children.Add(CreateButton("Привязать все", DlgResultEnum.AttachFloor));
      _attachCustomFloor = CreateButton("Нумеровать этаж", DlgResultEnum.AttachCustomFloor);
      buttons.Children.Add(_attachCustomFloor);
      _attachManualCustomFloor = CreateButton("Нумеровать вручную", DlgResultEnum.AttachManualCustomFloor);
      buttons.Children.Add(_attachManualCustomFloor);
      _calcLight = CreateButton("Расчет: метод КИ", DlgResultEnum.CALC_LIGHT);
      buttons.Children.Add(_calcLight);
      _calcLightPm = CreateButton("Расчет: точечный", DlgResultEnum.CalcLightPm);
      buttons.Children.Add(_calcLightPm);
      buttons.Children.Add(CreateButton("Закрыть", DlgResultEnum.Cancel));
      root.Children.Add(buttons);
      root.Children.Add(_tree);
      Content = root;

      _tree.SelectedItemChanged += (sender, e) => UpdateButtons();
      UpdateButtons();
    }

    /// <summary>
    /// The action the window was closed with; closing it any other way is Cancel.
    /// </summary>
    public DlgResultEnum DlgResult { get; private set; }

    /// <summary>
    /// The floor, room or lighting area selected in the tree (null for a root).
    /// </summary>
    public AcadContour SelectedContour
    {
      get
      {
        TreeViewItem item = _tree.SelectedItem as TreeViewItem;
        return item == null ? null : item.Tag as AcadContour;
      }
    }

    public void SetData(ScsRoomNumerator numerator)
    {
      _numerator = numerator;
      _tree.Items.Clear();
      foreach (ContourRootWrap wrap in numerator.GetBuildingsForWizard())
        _tree.Items.Add(CreateItem(wrap, wrap.AreaObjects));
    }

    private TreeViewItem CreateItem(IRoomMgrContour contour, IEnumerable children)
    {
      TreeViewItem item = new TreeViewItem { Header = contour.ContourName, Tag = contour, IsExpanded = true };
      // Contours on another sheet than the current one are greyed.
      AcadContour acadContour = contour as AcadContour;
      if (acadContour != null && _numerator != null && !_numerator.IsContourBelongsToCurPaper(acadContour))
        item.Foreground = System.Windows.Media.Brushes.Gray;
      if (children == null)
        return item;
      foreach (object child in children)
      {
        IRoomMgrContour childContour = child as IRoomMgrContour;
        if (childContour == null)
          continue;
        ScsFloorContour floor = child as ScsFloorContour;
        item.Items.Add(CreateItem(childContour, floor != null ? floor.AreaObjects : null));
      }
      return item;
    }

    private Button CreateButton(string text, DlgResultEnum result)
    {
      Button button = new Button { Content = text, Margin = new Thickness(0, 0, 0, 4), Padding = new Thickness(6, 2, 6, 2) };
      button.Click += (sender, e) =>
      {
        DlgResult = result;
        DialogResult = result != DlgResultEnum.Cancel;
      };
      return button;
    }

    /// <summary>
    /// Numbering a floor needs a floor; the lighting calculations need a room or lighting area and
    /// show only when their calculation service is set.
    /// </summary>
    private void UpdateButtons()
    {
      AcadContour contour = SelectedContour;
      bool isFloor = contour is ScsFloorContour;
      _attachCustomFloor.IsEnabled = isFloor;
      _attachManualCustomFloor.IsEnabled = isFloor;
      bool isLighted = contour is ICalcMethodImageProvider;
      _calcLight.Visibility = ScsRoomContour.KiCalcLightService != null ? Visibility.Visible : Visibility.Collapsed;
      _calcLight.IsEnabled = isLighted;
      _calcLightPm.Visibility = ScsRoomContour.PmCalcLightService != null ? Visibility.Visible : Visibility.Collapsed;
      _calcLightPm.IsEnabled = isLighted;
    }
  }
}
