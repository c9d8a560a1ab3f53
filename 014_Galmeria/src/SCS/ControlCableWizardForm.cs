using System;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS
{
  /// <summary>
  /// One pass of the control connections wizard: shows the master object with its ports (as the
  /// master's filter lets through) and tells which action the user chose and on which port.
  /// </summary>
  public class ControlCableWizardForm : Form
  {
    private readonly ScsControlCableMaster _master;
    private readonly Label _masterLabel = new Label();
    private readonly TreeView _ports = new TreeView();
    private readonly Button _addConnection;
    private Predicate<IItem> _filter;

    public ControlCableWizardForm(ScsControlCableMaster master)
    {
      _master = master;
      Text = "Мастер контрольных соединений";
      StartPosition = FormStartPosition.CenterParent;
      ShowInTaskbar = false;
      ClientSize = new System.Drawing.Size(420, 400);

      _masterLabel.SetBounds(8, 8, 404, 20);
      _ports.SetBounds(8, 32, 404, 326);
      _ports.HideSelection = false;
      _ports.AfterSelect += (sender, e) => _addConnection.Enabled = e.Node.Tag is IAcadObject;

      Button selectMaster = new Button { Text = "Выбрать объект", Left = 8, Top = 366, Width = 110 };
      selectMaster.Click += (sender, e) => Finish(ScsControlCableMaster.WizardAction.SELECT_MASTER, null);
      _addConnection = new Button { Text = "Добавить подключение", Left = 124, Top = 366, Width = 150, Enabled = false };
      _addConnection.Click += (sender, e) => Finish(ScsControlCableMaster.WizardAction.ADD_CONN, _ports.SelectedNode.Tag as IAcadObject);
      Button close = new Button { Text = "Закрыть", Left = 337, Top = 366, Width = 75 };
      close.Click += (sender, e) => Finish(ScsControlCableMaster.WizardAction.CLOSE, null);
      Controls.AddRange(new Control[] { _masterLabel, _ports, selectMaster, _addConnection, close });
      CancelButton = close;
    }

    /// <summary>
    /// The action chosen; closing the window any other way is CLOSE.
    /// </summary>
    public ScsControlCableMaster.WizardAction WizardAction { get; private set; }

    /// <summary>
    /// The port the connection is added on (ADD_CONN only).
    /// </summary>
    public IAcadObject PortObject { get; private set; }

    public void SetFilter(Predicate<IItem> filter)
    {
      _filter = filter;
    }

    public void SetData(AcadNode masterObject)
    {
      _ports.Nodes.Clear();
      _masterLabel.Text = masterObject == null ? "Объект не выбран" : masterObject.TitleName;
      if (masterObject == null)
        return;
      // The master's parts (its ports among them), as far as the master's filter lets them through.
      foreach (AcadObject part in masterObject.GetChildren<AcadObject>(typeof(AcadObject)))
      {
        IItem item = part as IItem;
        if (item != null && _filter != null && !_filter(item))
          continue;
        _ports.Nodes.Add(part.TitleName).Tag = part;
      }
    }

    private void Finish(ScsControlCableMaster.WizardAction action, IAcadObject port)
    {
      WizardAction = action;
      PortObject = port;
      DialogResult = DialogResult.OK;
    }
  }
}
