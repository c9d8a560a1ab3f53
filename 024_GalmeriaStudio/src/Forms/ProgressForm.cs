/*
 * Shows a borderless progress window that runs a DoWorkWithProgress delegate on a
 * BackgroundWorker. When the form is first shown, the worker starts with the delegate as its
 * argument. DoWork wraps the worker in a ProgressState with the configured maximum and calls the
 * delegate. Progress reports are clamped into the bar's range and may replace the status text.
 * When the work ends the form closes, with DialogResult set to Abort if the delegate threw.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Galmeria.Kit;
namespace Galmeria.Studio.Forms
{
	public class ProgressForm : Form
	{
		BackgroundWorker _backgroundWorker;
		DoWorkWithProgress _work;

		#region UI
		private System.Windows.Forms.ProgressBar _progressBar;
		private System.Windows.Forms.Label _progressHeaderText;
		private System.Windows.Forms.Label _progressText;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this._progressHeaderText = new System.Windows.Forms.Label();
			this._backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this._progressText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _progressBar
			// 
			this._progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this._progressBar.Location = new System.Drawing.Point(19, 200);
			this._progressBar.Margin = new System.Windows.Forms.Padding(10);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(375, 38);
			this._progressBar.TabIndex = 0;
			// 
			// _progressHeaderText
			// 
			this._progressHeaderText.AutoSize = true;
			this._progressHeaderText.Location = new System.Drawing.Point(12, 9);
			this._progressHeaderText.Name = "_progressHeaderText";
			this._progressHeaderText.Size = new System.Drawing.Size(48, 13);
			this._progressHeaderText.TabIndex = 1;
			this._progressHeaderText.Text = "Progress";
			// 
			// _backgroundWorker
			// 
			this._backgroundWorker.WorkerReportsProgress = true;
			this._backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker_DoWork);
			this._backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BackgroundWorker_ProgressChanged);
			this._backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
			// 
			// _progressText
			// 
			this._progressText.AutoSize = true;
			this._progressText.Location = new System.Drawing.Point(12, 22);
			this._progressText.Name = "_progressText";
			this._progressText.Size = new System.Drawing.Size(48, 13);
			this._progressText.TabIndex = 2;
			this._progressText.Text = "Progress";
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(406, 271);
			this.Controls.Add(this._progressText);
			this.Controls.Add(this._progressHeaderText);
			this.Controls.Add(this._progressBar);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Shown += new System.EventHandler(this.ProgressForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		public ProgressForm(DoWorkWithProgress work)
			:this(work, 100)
		{}

		/// <summary>
		/// Passed to ProgressState as the scale for the work's progress reports.
		/// </summary>
		int _maximum = 100;
		public ProgressForm(DoWorkWithProgress work, int maximum)
		{
			InitializeComponent();
			_work = work;
			_maximum = maximum;
			_progressBar.Maximum = _maximum;
			// Clears the designer's placeholder text before anything is shown.
			ProgressText = string.Empty;
		}

		/// <summary>
		/// With no delegate, the form's Shown handler starts nothing.
		/// </summary>
		public ProgressForm(int maximum)
			:this(null, maximum)
		{}

		private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// Clamping avoids the exception a ProgressBar throws for values out of range; with the
			// default 0 to 100 range, 150 shows as 100 and -5 as 0.
			if (e.ProgressPercentage < _progressBar.Minimum)
				_progressBar.Value = _progressBar.Minimum;
			else if (e.ProgressPercentage > _progressBar.Maximum)
				_progressBar.Value = _progressBar.Maximum;
			else
				_progressBar.Value = e.ProgressPercentage;
			
			var text = e.UserState as string;
			// Blank or non-string states keep the previous message.
			if (!string.IsNullOrWhiteSpace(text))
				ProgressText = text;
			
		}
		void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Abort lets the ShowDialog caller tell a failed run from a normal finish.
			if (e.Error != null)
				DialogResult = DialogResult.Abort;
			Close();
		}

		private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			var backgroundWorker = sender as BackgroundWorker;

			var pState = new ProgressState(backgroundWorker, _maximum);
			_work = e.Argument as DoWorkWithProgress;// this делегат, который не содержит переменную backgroundWorker, что позволяет делать работу в потоках, и тем не менее, основной поток будет уведомлен о прогрессе при помощи события ProgressChanged
			if (_work == null)
				return;
			_work(pState);
		}
		#region IProgressState
		public string ProgressText
		{
			get{return _progressText.Text;}
			set{_progressText.Text = value;}
		}
		
		public string ProgressHeaderText
		{
			get{return _progressHeaderText.Text;}
			set{_progressHeaderText.Text = value;}
		}

		public int ProgressMaximum
		{
			get{return _maximum;}
			set{_maximum = value;}
		}
		
		public int ProgressValue
		{
			get{return _progressBar.Value;}
			// Unlike progress events, this is not clamped, so values outside the bar's range
			// throw.
			set{_progressBar.Value = value;}
		}
		#endregion
		void ProgressForm_Shown(object sender, EventArgs e)
		{
			if (_work != null)
				_backgroundWorker.RunWorkerAsync(_work);
		}
	}
}
