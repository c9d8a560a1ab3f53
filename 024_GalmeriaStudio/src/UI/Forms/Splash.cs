/*
 * Borderless, topmost splash window whose magenta pixels are made transparent through
 * TransparencyKey. The constructor loads Splash.tif, or failing that Splash.png, from the
 * assembly's folder into a filling picture box and resizes the window to match. Whenever the
 * window moves or resizes, the screen area under it is captured into its background image. The
 * hidden add-in list drops focus as soon as it receives it.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Windows.Interop;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;

using Galmeria.Studio.Core;



namespace Galmeria.Studio.UI.Forms
{
	/// <summary>
	/// Summary description for Splash.
	/// </summary>
	internal class Splash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList _addInIcons;
		private System.Windows.Forms.ListView _addInList;
		private System.Windows.Forms.PictureBox _pictureBox;
		private System.ComponentModel.IContainer components;




		/// <summary>
		/// Recaptures the screen under the new position before LocationChanged handlers run.
		/// </summary>
		protected override void OnLocationChanged(EventArgs e)
		{
			SetBackImage();
			base.OnLocationChanged(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			SetBackImage();
			base.OnSizeChanged(e);
		}

		/// <summary>
		/// Copies a client-sized block of screen pixels starting at the form's top-left corner into
		/// a bitmap and sets it as BackgroundImage. Any exception is swallowed, so a failed capture
		/// leaves the previous background in place.
		/// </summary>
		private void SetBackImage()
		{
			try
			{
				Bitmap bmp = new System.Drawing.Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				Graphics g = Graphics.FromImage(bmp);
				g.CopyFromScreen(this.Location.X, this.Location.Y, 0, 0, bmp.Size);
				Image img = Image.FromHbitmap(bmp.GetHbitmap());
				BackgroundImage = img;
			}
			catch (Exception)
			{
			}
		}

		public Splash()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.AllowTransparency = true;
			this.TopMost = true;

			//
			// Loads image for splash.
			//
			try
			{
				string buildLocation = Path.GetDirectoryName(typeof(Splash).Assembly.Location);
				string bitmapPath = Path.Combine(buildLocation, "Splash.tif");
				Image splashImage = null;
				// The png is tried only when the tif is missing; if neither file exists,
				// splashImage stays null and the designer size of 510x404 is kept.
				if(! File.Exists(bitmapPath))
				{
					bitmapPath = Path.Combine(buildLocation, "Splash.png");
				}
				if(File.Exists(bitmapPath))
				{
					
					splashImage = Image.FromFile(bitmapPath);
				}
				
				if(splashImage != null)
				{
					_pictureBox.Image = splashImage;
					ClientSize = splashImage.Size;
					// MaximumSize changes together with Size because the designer's 510x404
					// maximum would otherwise clamp an image larger than that.
					this.Size = this.MaximumSize = splashImage.Size;
				}
			}
			catch (Exception ex)
			{
				// Load errors are only traced, and the splash still shows at its designer size
				// without an image.
				Trace.WriteLine(ex.ToString());
			}
		}

		public void AddItem(IPlugIn addin)
		{
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._addInIcons = new System.Windows.Forms.ImageList(this.components);
			this._addInList = new System.Windows.Forms.ListView();
			this._pictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _addInIcons
			// 
			this._addInIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this._addInIcons.ImageSize = new System.Drawing.Size(32, 32);
			this._addInIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _addInList
			// 
			this._addInList.BackColor = System.Drawing.Color.White;
			this._addInList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._addInList.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._addInList.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(204)));
			this._addInList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._addInList.LabelWrap = false;
			this._addInList.LargeImageList = this._addInIcons;
			this._addInList.Location = new System.Drawing.Point(0, 354);
			this._addInList.MultiSelect = false;
			this._addInList.Name = "_addInList";
			this._addInList.Scrollable = false;
			this._addInList.ShowGroups = false;
			this._addInList.Size = new System.Drawing.Size(510, 50);
			this._addInList.TabIndex = 0;
			this._addInList.TabStop = false;
			this._addInList.UseCompatibleStateImageBehavior = false;
			this._addInList.Visible = false;
			// 
			// _pictureBox
			// 
			this._pictureBox.BackColor = System.Drawing.Color.Transparent;
			this._pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pictureBox.Location = new System.Drawing.Point(0, 0);
			this._pictureBox.Name = "_pictureBox";
			this._pictureBox.Size = new System.Drawing.Size(510, 354);
			this._pictureBox.TabIndex = 2;
			this._pictureBox.TabStop = false;
			// 
			// Splash
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoValidate = AutoValidate.Disable;
			this.BackColor = System.Drawing.Color.Magenta;
			this.BackgroundImageLayout = ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(510, 404);
			this.ControlBox = false;
			this.Controls.Add(this._pictureBox);
			this.Controls.Add(this._addInList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(510, 404);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(510, 404);
			this.Name = "Splash";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Studio Splash";
			this.TransparencyKey = System.Drawing.Color.Magenta;
			this._addInList.Enter += new EventHandler(this._AddInList_Enter);
			((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void _AddInList_Enter(object sender, EventArgs e)
		{
			// Clearing ActiveControl moves focus off the list right away, so it never stays
			// focused.
			this.ActiveControl = null;

		}


	}
}
