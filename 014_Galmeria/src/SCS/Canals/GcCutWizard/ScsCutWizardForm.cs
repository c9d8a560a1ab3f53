using System.Windows.Forms;
using Galmeria.Acad;

namespace Galmeria.SCS.Canals.GcCutWizard
{
  /// <summary>
  /// The cross-section wizard: the section markers of the drawing, the last one chosen selected;
  /// "Установить" closes with Yes and the marker the section is placed for.
  /// </summary>
  public class ScsCutWizardForm : Form
  {
    private readonly ListBox _notes = new ListBox();

    public ScsCutWizardForm()
    {
      Text = "Сечения трасс";
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
      ClientSize = new System.Drawing.Size(320, 300);

      _notes.SetBounds(8, 8, 304, 250);
      _notes.DisplayMember = "TitleName";
      Button place = new Button { Text = "Установить", DialogResult = DialogResult.Yes, Left = 156, Top = 266, Width = 75 };
      Button close = new Button { Text = "Закрыть", DialogResult = DialogResult.Cancel, Left = 237, Top = 266, Width = 75 };
      Controls.AddRange(new Control[] { _notes, place, close });
      AcceptButton = place;
      CancelButton = close;
    }

    public void SetDataService(ScsTraceCutServiceHelper helper, GlobalId selectedCutNote)
    {
      _notes.Items.Clear();
      foreach (ScsTraceCutNote note in helper.CutNotes)
      {
        int index = _notes.Items.Add(note);
        if (note.AcId == selectedCutNote)
          _notes.SelectedIndex = index;
      }
    }

    /// <summary>
    /// The marker selected in the list; null when none is.
    /// </summary>
    public ScsTraceCutNote SelectedNote
    {
      get { return _notes.SelectedItem as ScsTraceCutNote; }
    }
  }
}
