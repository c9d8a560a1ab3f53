/*
 * A window whose DataContext is a Selector view model. SetItems appends to its Items without
 * clearing them, and SelectedItem reads and writes the selector's choice.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Galmeria.Studio.Tree;

namespace Galmeria.Wpf
{
  /// <summary>
  /// Interaction logic for ItemSelector.xaml
  /// </summary>
  public partial class ItemSelector : Window
  {
    public ItemSelector()
    {
      // The selector is created before InitializeComponent so the markup bindings find it.
      Selector = new Selector();
      DataContext = Selector;

      InitializeComponent();
    }

    public void SetItems( List<IItem> items )
    {
      foreach( var item in items )
      {
        Selector.Items.Add( item );
      }
    }

    public IItem SelectedItem
    {
      get { return Selector.SelectedItem; } 
      set { Selector.SelectedItem = value; }
    }

    Selector Selector { get; set; }
  }
}
