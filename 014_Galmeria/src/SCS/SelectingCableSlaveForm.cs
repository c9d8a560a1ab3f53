/*
 * Lists a supply object's cable connections by TitleName and preselects the first one. OK, Enter
 * or a double-click accept the choice. SelectedCableSlave is read after the dialog closes and
 * gives a connection only when the result is OK.
 */
using System.Windows.Forms;

namespace Galmeria.SCS
{
  /// <summary>
  /// Picks which of a supply object's cable connections a cable is linked to; none when cancelled.
  /// </summary>
  public class SelectingCableSlaveForm : Form
  {
    private readonly ListBox _connections = new ListBox();

    public SelectingCableSlaveForm()
    {
      Text = "Выбор подключения";
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
      ClientSize = new System.Drawing.Size(320, 260);

      _connections.SetBounds(8, 8, 304, 210);
      _connections.DisplayMember = "TitleName";
      // Double-clicking closes the dialog with OK and whatever entry is selected at that moment.
      _connections.DoubleClick += (sender, e) => DialogResult = DialogResult.OK;
      Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 156, Top = 226, Width = 75 };
      Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 237, Top = 226, Width = 75 };
      Controls.AddRange(new Control[] { _connections, ok, cancel });
      AcceptButton = ok;
      CancelButton = cancel;
    }

    public void SetData(ICableSupplyObject cableSupply)
    {
      // Clearing first makes a repeated SetData replace the list rather than append to it.
      _connections.Items.Clear();
      foreach (ScsCableSlave slave in cableSupply.CabelSlaves)
        _connections.Items.Add(slave);
      // With the first entry preselected, pressing OK at once picks the first connection.
      if (_connections.Items.Count != 0)
        _connections.SelectedIndex = 0;
    }

    public ScsCableSlave SelectedCableSlave
    {
      // Cancel, Escape or closing the window gives null, and so does OK on an empty list.
      get { return DialogResult == DialogResult.OK ? _connections.SelectedItem as ScsCableSlave : null; }
    }
  }
}
