/*
 * Shows the grooming segments as a tree beside a property grid. SetSegments fills the tree from a
 * root item, and SetGroomingSettings puts the settings in the grid. Selecting a node shows that
 * node's item in the grid. The lay-out button runs grooming on the root and then refreshes the
 * grid, so the changed values appear.
 */
using System.Windows.Forms;

namespace Galmeria.SCS.CableGrooming
{
  /// <summary>
  /// The cable grooming wizard: the trace segments with a catalogue channel, grouped by channel,
  /// and the grooming settings; "Разложить" lays the cables out in every segment.
  /// </summary>
  internal class ScsGroomingForm : Form
  {
    private readonly TreeView _segments = new TreeView();
    private readonly PropertyGrid _properties = new PropertyGrid();
    private GroomingRootItem _root;
    private ElGroomingSettings _settings;

    public ScsGroomingForm()
    {
      Text = "Раскладка кабеля";
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
      ClientSize = new System.Drawing.Size(640, 420);

      _segments.SetBounds(8, 8, 300, 370);
      _segments.HideSelection = false;
      // A node without a Tag falls back to the settings, so the grid goes back to the settings
      // instead of going blank.
      _segments.AfterSelect += (sender, e) => _properties.SelectedObject = e.Node.Tag ?? _settings;
      _properties.SetBounds(316, 8, 316, 370);

      Button groom = new Button { Text = "Разложить", Left = 476, Top = 386, Width = 75 };
      groom.Click += (sender, e) =>
      {
        // Before SetSegments has given a root, the button only refreshes the grid.
        if (_root != null)
          _root.DoGrooming();
        _properties.Refresh();
      };
      Button close = new Button { Text = "Закрыть", DialogResult = DialogResult.Cancel, Left = 557, Top = 386, Width = 75 };
      Controls.AddRange(new Control[] { _segments, _properties, groom, close });
      CancelButton = close;
    }

    public void SetSegments(GroomingRootItem root)
    {
      _root = root;
      _segments.Nodes.Clear();
      // A null filter lets every item of the root's tree through, so each item gets a node.
      ItemTreeFiller.Fill(_segments.Nodes, root, null);
      _segments.ExpandAll();
    }

    public void SetGroomingSettings(ElGroomingSettings settings)
    {
      _settings = settings;
      _properties.SelectedObject = settings;
    }
  }
}
