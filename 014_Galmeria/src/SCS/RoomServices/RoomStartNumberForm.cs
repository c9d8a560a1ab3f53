/*
 * Asks for one number, the first room number, between 0 and 999 (default 1), read and set through
 * RoomNumber. OK and Cancel close the form with those results.
 */
using System.Windows.Forms;

namespace Galmeria.SCS.RoomServices
{
  /// <summary>
  /// Asks for the number the first room of a floor gets when the floor's rooms are numbered.
  /// </summary>
  public class RoomStartNumberForm : Form
  {
    private readonly NumericUpDown _number;

    public RoomStartNumberForm()
    {
      Text = "Нумерация помещений";
      FormBorderStyle = FormBorderStyle.FixedDialog;
      StartPosition = FormStartPosition.CenterParent;
      MinimizeBox = false;
      MaximizeBox = false;
      ShowInTaskbar = false;
      ClientSize = new System.Drawing.Size(260, 90);

      Label label = new Label { Text = "Начать нумерацию с номера:", Left = 10, Top = 14, Width = 160 };
      _number = new NumericUpDown { Left = 175, Top = 10, Width = 70, Minimum = 0, Maximum = 999, Value = 1 };
      Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 90, Top = 50, Width = 75 };
      Button cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Left = 170, Top = 50, Width = 75 };
      Controls.AddRange(new Control[] { label, _number, ok, cancel });
      AcceptButton = ok;
      CancelButton = cancel;
    }

    public int RoomNumber
    {
      // NumericUpDown keeps a decimal; with no decimal places it holds whole numbers, so the cast
      // loses nothing.
      get { return (int)_number.Value; }
      // A value below 0 or above 999 makes NumericUpDown throw ArgumentOutOfRangeException.
      set { _number.Value = value; }
    }
  }
}
