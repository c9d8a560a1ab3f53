/*
 * A studio view control, registered as "Dwg View", that shows a DwgDocument. Create stores the
 * studio document, takes the DwgDocument out of it through the object provider interface, and
 * activates it. OnActivate repeats that activation each time the view becomes active. Both places
 * hide the studio main form before Activate and show it again afterwards. The control itself only
 * holds a docked tree view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UI;


namespace Galmeria.CAE
{
	[ViewAttribute("Dwg View")]
	public class DwgDocumentView : System.Windows.Forms.UserControl, IView
	{
		private System.ComponentModel.Container components = null;
		private IDocument _Document;
      private TreeView _TreeView;
      private DwgDocument _DwgDoc;

		public DwgDocumentView()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this._TreeView = new System.Windows.Forms.TreeView();
         this.SuspendLayout();
         //
         // _TreeView
         //
         this._TreeView.Dock = System.Windows.Forms.DockStyle.Fill;
         this._TreeView.ImageIndex = -1;
         this._TreeView.Location = new System.Drawing.Point(0, 0);
         this._TreeView.Name = "_TreeView";
         this._TreeView.SelectedImageIndex = -1;
         this._TreeView.Size = new System.Drawing.Size(192, 232);
         this._TreeView.TabIndex = 0;
         //
         // DwgDocumentView
         //
         this.Controls.Add(this._TreeView);
         this.Name = "DwgDocumentView";
         this.Size = new System.Drawing.Size(192, 232);
         this.ResumeLayout(false);
		}
		#endregion
      public bool IsOpen { get; set; }

      public Control Control
      {
         get
         {
            return this;
         }
      }

      public void Create(IDocument document)
      {
         _Document = document;
         // The document must implement IObjectProvider<object>, or the cast throws. If its object
         // is not a DwgDocument, _DwgDoc is null and the Activate call below throws.
         _DwgDoc = ((IObjectProvider<object>)_Document).Object as DwgDocument; 
         // The same hide, activate, show order is used in OnActivate.
         CaeAddin.Studio.MainForm.Hide();
         _DwgDoc.Activate();
         CaeAddin.Studio.MainForm.Show();
         (this as IView).Update();
      }

      public IDocument Document
      {
         get
         {
            return _Document;
         }
      }

      /// <summary>
      /// This method is empty, so the call from Create currently has no effect.
      /// </summary>
      void IView.Update() 
      { 
      }

      void IView.OnActivate() 
      {
         CaeAddin.Studio.MainForm.Hide();
         _DwgDoc.Activate();
         CaeAddin.Studio.MainForm.Show();
      }
	}

}
