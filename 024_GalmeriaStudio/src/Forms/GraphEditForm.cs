/*
 * Shows a graph editing control filling the form above a bottom strip of OK and Cancel buttons;
 * callers pass the points to plot through SetData, which forwards them to the control unchanged.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms {
	/// <summary>
	/// Summary description for GraphEditForm.
	/// </summary>
	public class GraphEditForm : System.Windows.Forms.Form {
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	public GraphEditForm() {
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing ) {
		// Only managed disposal frees the container; the base class always runs so the form's own
		// handle is released.
		if( disposing ) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}
	#region Windows Form Designer generated code

	Buttons _buttons = null;
	GraphEditControl _graphEditControl = null;

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this._buttons = new Buttons();
		this._graphEditControl = new GraphEditControl();
		this.SuspendLayout();

		this._buttons.AskSaveOnFormClose = true;
		this._buttons.ButtonsFlags = ((Galmeria.Studio.Forms.ButtonsFlags)((Galmeria.Studio.Forms.ButtonsFlags.OK | Galmeria.Studio.Forms.ButtonsFlags.Cancel)));
		this._buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
		this._buttons.Location = new System.Drawing.Point(0, 372);
		this._buttons.Name = "_buttons";
		this._buttons.Size = new System.Drawing.Size(475, 38);
		this._buttons.TabIndex = 0;
		// 
		// _graphEditControl
		// 
		this._graphEditControl.AxesColor = System.Drawing.Color.Red;
		this._graphEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this._graphEditControl.GraphColor = System.Drawing.Color.Green;
		this._graphEditControl.GraphStyle = Galmeria.Studio.Forms.GraphControl.GraphTypeRepresentation.Line;
		this._graphEditControl.Location = new System.Drawing.Point(0, 0);
		this._graphEditControl.Name = "_graphEditControl";
		this._graphEditControl.PointAxesCountX = 10;
		this._graphEditControl.PointAxesCountY = 10;
		this._graphEditControl.ShowPointsOnGraph = false;
		this._graphEditControl.Size = new System.Drawing.Size(475, 372);
		this._graphEditControl.TabIndex = 1;
		this._graphEditControl.TextColor = System.Drawing.Color.Blue;
		this._graphEditControl.TitleXAxis = "X";
		this._graphEditControl.TitleYAxis = "Y";
		this._graphEditControl.xAxisType = Galmeria.Studio.Forms.GraphControl.GraphType.Lg;
		// 
		// GraphEditForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(475, 410);
		this.Controls.Add(this._graphEditControl);
		this.Controls.Add(this._buttons);
		this.Name = "GraphEditForm";
		this.Text = "График";
		this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Call after construction, since the control exists only once InitializeComponent has run.
		/// </summary>
		public void SetData(IList list) {
		this._graphEditControl.SetData(list);	

	}
	}
}
