/*
 * Adds a strip of three image-only buttons to a ListControl's top tool strip panel, which switch
 * its inner WinForms ListView between large-icon, small-icon and details views.
 * ListControlExtension holds the shared ListControl reference and creates and docks a new
 * ToolStrip, and ListView builds its buttons on that strip. Initialize must be called once before
 * any click, because the handlers and CheckCurrentButton use the button fields it assigns. Each
 * click sets the view, then marks only the clicked button as checked, so the buttons act as a
 * radio group.
 */
using System.Windows.Forms;
using Galmeria.Platform;

namespace Galmeria.Studio.Forms
{
    public class ListControlExtension
    {
        protected ListControl _listControl;

        public ListControlExtension(ListControl listControl)
        {
            _listControl = listControl;
        }
        protected ToolStrip AddToolStrip()
        {
            ToolStrip toolStrip = new ToolStrip();
            // The strip goes into the top panel of the control's ToolBar container, so it appears
            // above the list, and the caller gets it back to fill with items.
            _listControl.ToolBar.TopToolStripPanel.Controls.Add(toolStrip);

            return toolStrip;
        }
    }

    public class ListView : ListControlExtension
    {
        private ToolStripButton _largeIconButton;
        private ToolStripButton _smallIconButton;
        private ToolStripButton _detailsButton;

        public ListView(ListControl listControl)
            : base(listControl)
        { }
        public void Initialize()
        {
            ToolStrip toolStrip = AddToolStrip();
            toolStrip.Name = "listView";
            
            // -- LargeIcon --
            _largeIconButton = toolStrip.Items.Add("Значки") as ToolStripButton;
            // Large icons starts checked, and the other two buttons stay unchecked until
            // CheckCurrentButton first runs.
            _largeIconButton.Checked = true;
            _largeIconButton.Image = ImageCache.GetImage(Images.LargeIcon);
            _largeIconButton.Name = "largeIconButton";
            _largeIconButton.ToolTipText = "Значки";
            _largeIconButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _largeIconButton.Click += new System.EventHandler(_largeIconButton_Click);

            // -- SmallIcon --
            _smallIconButton = toolStrip.Items.Add("Список") as ToolStripButton;
            _smallIconButton.Image = ImageCache.GetImage(Images.SmallIcon);
            _smallIconButton.Name = "smallIconButton";
            _smallIconButton.ToolTipText = "Список";
            _smallIconButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _smallIconButton.Click += new System.EventHandler(_smallIconButton_Click);
            
            // -- Details --
            _detailsButton = toolStrip.Items.Add("Таблица") as ToolStripButton;
            _detailsButton.Image = ImageCache.GetImage(Images.Details);
            _detailsButton.Name = "detailsButton";
            _detailsButton.ToolTipText = "Таблица";
            _detailsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            _detailsButton.Click += new System.EventHandler(_detailsButton_Click);
        }
        private void _largeIconButton_Click(object sender, System.EventArgs e)
        {
            _listControl.ListView.View = System.Windows.Forms.View.LargeIcon;
            _listControl.ListView.Refresh();
            CheckCurrentButton(sender as ToolStripButton);
        }
        private void _smallIconButton_Click(object sender, System.EventArgs e)
        {
            _listControl.ListView.View = System.Windows.Forms.View.SmallIcon;
            CheckCurrentButton(sender as ToolStripButton);
        }
        private void _detailsButton_Click(object sender, System.EventArgs e)
        {
            _listControl.ListView.View = System.Windows.Forms.View.Details;
            CheckCurrentButton(sender as ToolStripButton);
        }

        /// <summary>
        /// Clears all three buttons before checking the given one, so exactly one stays checked;
        /// the sender is the clicked button, because each handler is attached only to its own
        /// button.
        /// </summary>
        private void CheckCurrentButton(ToolStripButton button)
        {
            _largeIconButton.Checked = false;
            _smallIconButton.Checked = false;
            _detailsButton.Checked = false;
            button.Checked = true;
        }
    }
}
