using System.Windows.Forms;

namespace Galmeria.SCS
{
  /// <summary>
  /// The "Сечения" settings page: the cross-section options edited in a property grid; the
  /// settings window saves the file when it closes.
  /// </summary>
  public class ScsTraceCutSettingsControl : UserControl
  {
    private readonly PropertyGrid _options = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

    public ScsTraceCutSettingsControl()
    {
      Controls.Add(_options);
    }

    public void SetSettings(ScsTraceCutOptions options)
    {
      _options.SelectedObject = options;
    }
  }
}
