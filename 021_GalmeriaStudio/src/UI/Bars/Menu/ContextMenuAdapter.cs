/*
 * Context menu tied to a parent bar. Create builds the ContextMenuStrip and creates its controls
 * after sorting them. Each time the menu opens, OnPopup rebuilds the item list: only supported
 * commands appear, their Enabled state is refreshed, redundant separators are dropped, and an
 * empty menu is not shown.
 */
using System;
using System.Drawing;
using Galmeria.Studio.Core;
using System.ComponentModel;
using Galmeria.Studio.Attributes;
using System.Windows.Forms;

namespace Galmeria.Studio.UI.Bars.Menu
{
    /// <summary>
    /// Адаптер контекстного меню. Является адаптером ToolBar
    /// </summary>
    class ContextMenuAdapter : BarAdapter
    {
        ICommandBar _Parent;

        ContextMenuStrip _Control;
        public override ICommandBar Parent { get { return this._Parent; } }
        public override object Control
        {
            get { return _Control; }
            set { _Control = value as ContextMenuStrip; }
        }

        public override string Text
        {
            // Text, Index, Visible, Enabled, Command and Icon return fixed values, and their
            // setters ignore input.
            get { return ""; }
            set {}
        }
        public override int Index
        {
            get { return 0; }
            set {}
        }
        public override bool Visible
        {
            get { return true; }
            set {}
        }
        public override bool Enabled
        {
            get { return true; }
            set {}
        }
        public override ICommand Command
        {
            get { return null; }
            set {}
        }

        public override Image Icon
        {
            get { return null; }
            set {}
        }

        public override void Show()
        {
            if (Control == null) return;
            ContextMenuStrip cm = Control as ContextMenuStrip;
            Point p = System.Windows.Forms.Control.MousePosition;
            // Requires the parent bar's Control to be a WinForms Control; otherwise this throws.
            Control owner = Parent.Control as Control;
            // MousePosition is in screen coordinates; it is converted to the owner's client
            // coordinates for Show(owner, point).
            p = owner.PointToClient(p);
            cm.Show(owner, p);
        }

        public override void Hide()
        {
        }

        public override ICommandControl CreateControl(string name, ICommand command)
        {
            // This does not call the item's own Create; Create calls it for each listed control.
            MenuItemAdapter ctl = new MenuItemAdapter(this, name, command);
            return ctl;
        }

        /// <summary>
        /// Создает контекстное меню.
        /// </summary>
        public override void Create()
        {
            Control = new ContextMenuStrip();
            // Items are not fixed when the menu is built, because this handler rebuilds them on
            // every opening.
            _Control.Opening += new CancelEventHandler(OnPopup);

            _Controls.Sort();
            foreach(ICommandControl o in Controls)
                o.Create();
        }

        void OnPopup(object sender, CancelEventArgs e)
        {
            ContextMenuStrip cm = Control as ContextMenuStrip;
            cm.Items.Clear();

            // Starting as true means separators before the first real item are dropped.
            bool lastIsSeparator = true;
            foreach (ICommandControl c in Controls)
            {
                // если c - элемент
                if (c.Command != null)
                {
                    // и если элемент поддерживается - добавляем
                    if (c.Command.Supported)
                    {
                        c.Enabled = c.Command.Enabled;
                        cm.Items.Add(c.Control as ToolStripItem);
                        lastIsSeparator = false;
                    }
                }
                else
                {
                    bool isSeparator = (c.Control is ToolStripSeparator);
                    // A separator is added only after a real item, so runs of separators collapse
                    // to one. For example, [A, sep, sep, B unsupported, sep] first gives [A, sep].
                    if (isSeparator && !lastIsSeparator)
                    {
                        cm.Items.Add(c.Control as ToolStripItem);
                        lastIsSeparator = true;
                    }
                }
            }

            // Removes a trailing separator, so the example above ends as [A].
            if (lastIsSeparator && cm.Items.Count > 0)
                cm.Items.RemoveAt(cm.Items.Count - 1);

            // Cancelling the opening when nothing qualified keeps an empty menu from appearing.
            if (cm.Items.Count > 0)
                e.Cancel = false;
            else
                e.Cancel = true;
        }

        public ContextMenuAdapter(ICommandBar parent) :
            base(new BarAttribute(parent.Name + @"\ContextMenu"))
        {
            // The bar's name is the parent's name plus "\ContextMenu", for example
            // "ToolBar\ContextMenu".
            _Parent = parent;
        }
    }
}
