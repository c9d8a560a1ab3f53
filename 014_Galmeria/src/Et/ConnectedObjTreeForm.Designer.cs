namespace Galmeria.Et
{
    partial class ConnectedObjTreeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._etModelTabs = new Galmeria.Et.EtModelTabControl();
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this._toolbarPanelContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._toolStripContainer = new System.Windows.Forms.ToolStripContainer();
            this._toolStripContainer.ContentPanel.SuspendLayout();
            this._toolStripContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _etModelTabs
            // 
            this._etModelTabs.AcadNet = null;
            this._etModelTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._etModelTabs.Location = new System.Drawing.Point(0, 0);
            this._etModelTabs.Name = "_connObjTreeWithPropControl";
            this._etModelTabs.Size = new System.Drawing.Size(662, 407);
            this._etModelTabs.TabIndex = 0;
            // 
            // _menuStrip
            // 
            this._menuStrip.ContextMenuStrip = this._toolbarPanelContextMenu;
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this._menuStrip.Size = new System.Drawing.Size(662, 24);
            this._menuStrip.TabIndex = 1;
            this._menuStrip.Text = "menuStrip1";
            this._menuStrip.Visible = false;
            // 
            // _toolbarPanelContextMenu
            // 
            this._toolbarPanelContextMenu.Name = "_toolbarPanelContextMenu";
            this._toolbarPanelContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // _toolStripContainer
            // 
            // 
            // _toolStripContainer.BottomToolStripPanel
            // 
            this._toolStripContainer.BottomToolStripPanelVisible = false;
            // 
            // _toolStripContainer.ContentPanel
            // 
            this._toolStripContainer.ContentPanel.Controls.Add(this._etModelTabs);
            this._toolStripContainer.ContentPanel.Size = new System.Drawing.Size(662, 407);
            this._toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // _toolStripContainer.LeftToolStripPanel
            // 
            this._toolStripContainer.LeftToolStripPanelVisible = false;
            this._toolStripContainer.Location = new System.Drawing.Point(0, 0);
            this._toolStripContainer.Name = "_toolStripContainer";
            // 
            // _toolStripContainer.RightToolStripPanel
            // 
            this._toolStripContainer.RightToolStripPanelVisible = false;
            this._toolStripContainer.Size = new System.Drawing.Size(662, 432);
            this._toolStripContainer.TabIndex = 2;
            this._toolStripContainer.Text = "toolStripContainer1";
            // 
            // _toolStripContainer.TopToolStripPanel
            // 
            this._toolStripContainer.TopToolStripPanel.ContextMenuStrip = this._toolbarPanelContextMenu;
            this._toolStripContainer.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // ConnectedObjTreeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 432);
            this.Controls.Add(this._toolStripContainer);
            this.Controls.Add(this._menuStrip);
            this.MainMenuStrip = this._menuStrip;
            this.Name = "ConnectedObjTreeForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Электротехническая модель";
            this._toolStripContainer.ContentPanel.ResumeLayout(false);
            this._toolStripContainer.ResumeLayout(false);
            this._toolStripContainer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Galmeria.Et.EtModelTabControl _etModelTabs;
        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripContainer _toolStripContainer;
        private System.Windows.Forms.ContextMenuStrip _toolbarPanelContextMenu;
    }
}
