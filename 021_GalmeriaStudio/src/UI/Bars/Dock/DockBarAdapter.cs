/*
 * Shows a bar described by a BarAttribute as a docking window. Create instantiates the attribute's
 * control type and registers it with the main form's docking under the bar's Text and Icon. Show
 * and Hide forward that control to the docking host. Commands are turned into controls by a
 * ContextMenuAdapter, whose menu is built on the first ShowContextMenu call. Visible reports false
 * until Create has assigned a control.
 */
using System.Windows.Forms;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.UI.Bars.Menu;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.UI.Bars.Dock
{
    /// <summary>
    /// BarAdapter that adapt bars to dock bars
    /// </summary>
    internal class DockBarAdapter : BarAdapter, IDockingWindow
    {
        protected delegate void HideHandler(Galmeria.Studio.Forms.Docking.Content content);

        protected delegate bool ShowHandler(Galmeria.Studio.Forms.Docking.Content content);

        private ContextMenuAdapter _ContextMenu;

        public DockBarAdapter(BarAttribute cba) : base(cba)
        {
            _ContextMenu = new ContextMenuAdapter(this);
        }

        public override bool Visible
        {
            get
            {
                // Control stays null if Create was never called or CreateInstance threw.
                if (Control == null)
                    return false;
                else
                    return (Control as ContainerControl).Visible;
            }
        }

        public override ICommandControl CreateControl(string name, ICommand command)
        {
            // Command items go into the bar's context menu, not into the bar control itself.
            return _ContextMenu.CreateControl(name, command);
        }

        public override void Create()
        {
            try
            {
                string typeName = Attribute.ControlType.FullName;
                // The control type needs a public parameterless constructor. If CreateInstance
                // throws, Control is not assigned, and the error is logged below.
                Control = System.Activator.CreateInstance(Attribute.ControlType);

                var control = Control as ContainerControl;
                Core.Studio.Instance.MainForm.Docking.AddBar(control, Text, Icon);
            }
            catch (System.Exception e)
            {
                ExceptionLogger.Log(e);
            }
        }

        public override void ShowContextMenu()
        {
            // The context menu is built only once; later calls just show it again.
            if (_ContextMenu.Control == null)
            {
                _ContextMenu.Create();
            }

            _ContextMenu.Show();
        }

        public override void Show()
        {
            Core.Studio.Instance.MainForm.Docking.ShowBar(Control as ContainerControl);
        }

        public override void Hide()
        {
            Core.Studio.Instance.MainForm.Docking.HideBar(Control as ContainerControl);
        }
    }
}
