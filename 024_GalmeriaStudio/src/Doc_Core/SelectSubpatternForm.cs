/*
 * Shows a dialog listing sub-pattern attributes as tree roots; closing it by the button or by a
 * double-click leaves the tree's selection in place for the caller to read through
 * SelectedSubPattern.
 */
using Galmeria.Controls.UI;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Galmeria.Studio.Doc_Core {
  /// <summary>
  /// Логика взаимодействия для SelectSubpatternForm.xaml
  /// </summary>
  public partial class SelectSubpatternForm : Window {
    public SelectSubpatternForm() {
      this.InitializeComponent();
    }

    public DocSubPatternAttribute SelectedSubPattern {
      get {
        // Gives an attribute only when exactly one item is selected; no selection or several
        // selected give null.
        if(this._treeControl.SelectedItems.Length == 1) {
          PatternItem item = this._treeControl.SelectedItems[0] as PatternItem;
          return item.DocSubPatternAttribute;
        }
        return null;
      }
    }

    public SelectSubpatternForm(List<DocSubPatternAttribute> subPatternAttributes)
      : this() {
      foreach(DocSubPatternAttribute subPatternAttribute in subPatternAttributes) {
        // Each attribute becomes its own root, in list order.
        this._treeControl.AddRoot(new PatternItem(subPatternAttribute));
      }
    }

    private void Button_Click(object sender, RoutedEventArgs e) {
      // Closes whatever the selection, so the result may be null.
      base.Close();
    }

    private void _treeControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
      // A double-click closes the dialog only when exactly one item is selected.
      if(this._treeControl.SelectedItems.Length == 1) {
        base.Close();
      }
    }
  }
}
