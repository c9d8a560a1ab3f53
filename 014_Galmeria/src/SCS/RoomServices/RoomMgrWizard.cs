using System;
using System.Collections;
using System.Collections.Generic;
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

    // The controls are reached through these delegates only: the numerator holds a wizard field,
    // and a class without WPF-typed fields loads where WPF is missing (Mono).
    private readonly Func<AcadContour> _selectedContour;
    private readonly Action<ScsRoomNumerator> _setData;

    public RoomMgrWizard()
    {
      Title = "Менеджер помещений";
      Width = 460;
      Height = 520;
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
      ShowInTaskbar = false;

      TreeView tree = new TreeView();
      DockPanel root = new DockPanel { Margin = new Thickness(6) };
      StackPanel buttons = new StackPanel { Margin = new Thickness(6, 0, 0, 0) };
      DockPanel.SetDock(buttons, Dock.Right);
      buttons.Children.Add(CreateButton("Привязать все", DlgResultEnum.AttachFloor));
      Button attachCustomFloor = CreateButton("Нумеровать этаж", DlgResultEnum.AttachCustomFloor);
      buttons.Children.Add(attachCustomFloor);
      Button attachManualCustomFloor = CreateButton("Нумеровать вручную", DlgResultEnum.AttachManualCustomFloor);
      buttons.Children.Add(attachManualCustomFloor);
      Button calcLight = CreateButton("Расчет: метод КИ", DlgResultEnum.CALC_LIGHT);
      buttons.Children.Add(calcLight);
      Button calcLightPm = CreateButton("Расчет: точечный", DlgResultEnum.CalcLightPm);
      buttons.Children.Add(calcLightPm);
      buttons.Children.Add(CreateButton("Закрыть", DlgResultEnum.Cancel));
      root.Children.Add(buttons);
      root.Children.Add(tree);
      Content = root;

      _selectedContour = () =>
      {
        TreeViewItem item = tree.SelectedItem as TreeViewItem;
        return item == null ? null : item.Tag as AcadContour;
      };
      _setData = numerator =>
      {
        tree.Items.Clear();
        foreach (ContourRootWrap wrap in numerator.GetBuildingsForWizard())
          tree.Items.Add(CreateItem(numerator, wrap, wrap.AreaObjects));
      };

      // Numbering a floor needs a floor; the lighting calculations need a room or lighting area
      // and show only when their calculation service is set.
      Action updateButtons = () =>
      {
        AcadContour contour = SelectedContour;
        bool isFloor = contour is ScsFloorContour;
        attachCustomFloor.IsEnabled = isFloor;
        attachManualCustomFloor.IsEnabled = isFloor;
        bool isLighted = contour is ICalcMethodImageProvider;
        calcLight.Visibility = ScsRoomContour.KiCalcLightService != null ? Visibility.Visible : Visibility.Collapsed;
        calcLight.IsEnabled = isLighted;
        calcLightPm.Visibility = ScsRoomContour.PmCalcLightService != null ? Visibility.Visible : Visibility.Collapsed;
        calcLightPm.IsEnabled = isLighted;
      };
      tree.SelectedItemChanged += (sender, e) => updateButtons();
      updateButtons();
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
      get { return _selectedContour(); }
    }

    public void SetData(ScsRoomNumerator numerator)
    {
      _setData(numerator);
    }

    private static TreeViewItem CreateItem(ScsRoomNumerator numerator, IRoomMgrContour contour, IEnumerable children)
    {
      TreeViewItem item = new TreeViewItem { Header = contour.ContourName, Tag = contour, IsExpanded = true };
      // Contours on another sheet than the current one are greyed.
      AcadContour acadContour = contour as AcadContour;
      if (acadContour != null && !numerator.IsContourBelongsToCurPaper(acadContour))
        item.Foreground = System.Windows.Media.Brushes.Gray;
      if (children == null)
        return item;
      foreach (object child in children)
      {
        IRoomMgrContour childContour = child as IRoomMgrContour;
        if (childContour == null)
          continue;
        ScsFloorContour floor = child as ScsFloorContour;
        item.Items.Add(CreateItem(numerator, childContour, floor != null ? floor.AreaObjects : null));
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
  }
}
