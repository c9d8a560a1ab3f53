/*
 * Drop-down menu bar. Create makes a ToolStripMenuItem, attaches it to the parent bar's control,
 * and then creates its command items and child bars merged in Index order. Items added later are
 * created at once if the menu already exists, and removing an item also detaches it. Command
 * states are refreshed each time the menu drops down.
 */
using System;
using System.Collections.Generic;
using Galmeria.Studio.Core;
using Galmeria.Studio.Attributes;
using System.Windows.Forms;
using System.Collections;

namespace Galmeria.Studio.UI.Bars.Menu
{
    /// <summary>
    /// Адаптер для работы с MainMenu
    /// </summary>
    class MenuBarAdapter : BarAdapter
    {
        public override ICommandControl CreateControl(string name, ICommand command)
        {
            MenuItemAdapter ctl = new MenuItemAdapter(this, name, command);
            // Before Create the item is only registered; Create builds it later in index order.
            if(Control != null)
                ctl.Create();

            return ctl;
        }

        public override void RemoveControl(ICommandControl c)
        {
            base.RemoveControl(c);
            // Only a menu that has been built has a ToolStripMenuItem to detach.
            if (Control != null)
                MenuItemAdapter.RemoveMenuItem(Control, c.Control as ToolStripMenuItem);
        }

        public override void Create()
        {
            Control = new ToolStripMenuItem(Text);

            ToolStripMenuItem menu = Control as ToolStripMenuItem;
            menu.DropDownOpening += new EventHandler(OnPopup);
            MenuItemAdapter.AddMenuItem(Parent.Control, menu);

            ArrayList indexes = new ArrayList();
            ArrayList list = new ArrayList();
            foreach (ICommandControl c in Controls)
            {
                indexes.Add(c.Index);
                list.Add(c);
            }
            foreach (ICommandBar b in Childs)
            {
                indexes.Add(b.Index);
                list.Add(b);
            }

            int[] ind = new int[indexes.Count];
            object[] objs = new object[list.Count];

            indexes.CopyTo(ind);
            list.CopyTo(objs);

            // Sorts objs by the parallel index keys. For example, indexes [2, 0, 1] for [cmdA,
            // barB, cmdC] give barB, cmdC, cmdA.
            Array.Sort(ind, objs);
            foreach (object o in objs)
                (o as ICommandControl).Create();
        }

        public MenuBarAdapter(BarAttribute cba) : base(cba)
        {
        }

        void OnPopup(object sender, EventArgs e)
        {
            // Runs on DropDownOpening so that Enabled reflects each command's current state;
            // controls without a command are left alone.
            foreach (IControl c in Controls)
            {
                ICommandControl cc = c as ICommandControl;
                if (cc.Command != null)
                    c.Enabled = cc.Command.Enabled;
            }
        }

    }
}
