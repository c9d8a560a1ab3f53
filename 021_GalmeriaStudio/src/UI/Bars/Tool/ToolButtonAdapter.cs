/*
 * Presents a command as a ToolStripButton on the parent bar's ToolStrip. Create builds the button,
 * routes its Click to Execute, sets the tooltip, tag and icon, and adds it to the strip. Visible
 * and Enabled read and write the button directly, so they need Create to have run first.
 */
using System.Windows.Forms;
using Galmeria.Studio.Core;
using Image = System.Drawing.Image;

namespace Galmeria.Studio.UI.Bars.Tool
{
    internal class ToolButtonAdapter : ControlAdapter
    {
        public override Image Icon
        {
            get { return base.Icon; }
            set
            {
                base.Icon = value;
                // Before Create, or when the parent's control isn't a ToolStrip, only the base
                // keeps the icon; Create applies it later.
                if (Control is ToolStripButton && Parent.Control is ToolStrip)
                    (Control as ToolStripButton).Image = Icon;

            }
        }

        public override bool Visible
        {
            get { return (Control as ToolStripButton).Visible; }
            set { (Control as ToolStripButton).Visible = value; }
        }

        public override bool Enabled
        {
            get { return (Control as ToolStripButton).Enabled; }
            set { (Control as ToolStripButton).Enabled = value; }
        }

        public override void Create()
        {
            Control = new ToolStripButton();
            var btn = Control as ToolStripButton;
            btn.Click += btn_Click;
            btn.ToolTipText = Text;
            // The Tag lets code holding the button find this adapter.
            btn.Tag = this;
            // The parent's control must be a ToolStrip, or the Add below gets null.
            ToolStrip tb = Parent.Control as ToolStrip;
            if (Icon != null)
                btn.Image = Icon;
            tb.Items.Add(btn);
        }

        void btn_Click(object sender, System.EventArgs e)
        {
            Execute();
        }

        public ToolButtonAdapter(ICommandBar parent, string name, ICommand command)
            : base(parent, name, command)
        {
        }
    }
}
