/*
 * Tabbed container of document views. Each open IView gets a private TabPage whose Tag is the
 * view, and _Views mirrors those views. Create must run before any view is opened, because it
 * builds the tab control and wires its close and selection events. The tab control starts hidden;
 * OpenView_ shows it, and it is hidden again when no tab stays selected. Selection changes set
 * ActiveView and push its document and undo context to the studio. OpenView and CloseView marshal
 * to the UI thread when called from another thread. Tab titles follow the document's Text through
 * a weak PropertyChanged listener.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Core;
using Galmeria.Studio.Forms.Browser;
using Galmeria.Studio.Solution;

namespace Galmeria.Studio.UI.Controls
{
	/// <summary>
	/// This control is the container of views
	/// </summary>
	[Control(typeof (Browser))]
	internal class Browser : UserControl, IBrowser, IControl
	{
		private delegate IView OpenViewDelegate(IDocument doc, IViewType type);
		private delegate void CloseViewDelegate(IView view);

		private IContainer components;
		/// <summary>
		/// Written only in OnActiveViewChanged; the ActiveView setter goes through SelectView and
		/// does not assign this field.
		/// </summary>
		private IView _ActiveView;
		private ViewList _Views = new ViewList();
		private Galmeria.Studio.Forms.Browser.TabControl _Browser;

		public Browser()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			Name = "Browser";
			Size = new System.Drawing.Size( 528, 376 );
		}

		#region IBrowser Members

		public IViews Views
		{
			get { return _Views; }
		}

		public IView ActiveView
		{
			get { return _ActiveView; }
			set { SelectView( value ); }
		}

		public IDocument ActiveDocument
		{
			get
			{
				if( ActiveView == null )
					return null;
				return ActiveView.Document;
			}
			set
			{
				// The first view showing that document is selected. If no view shows it, nothing
				// changes.
				foreach( IView view in Views )
				{
					if( view.Document == value )
					{
						ActiveView = view;
						return;
					}
				}
			}
		}

		public virtual void SelectView( IView view )
		{
			// Only views opened in this browser can be selected.
			if( !_Views.Contains( view ) )
				throw new Exception( "not this view" );

			// OnActivate runs before the tab switch. If no page is tagged with the view, the
			// selected tab stays as it was.
			view.OnActivate();

			foreach( TabPage page in _Browser.TabPages )
			{
				if( page.Tag == view )
				{
					_Browser.SelectedTab = page;
					break;
				}
			}
		}

		public virtual IView OpenView( IDocument doc )
		{
			// The document must not be null, since its DocType supplies the default view type.
			return OpenView( doc, doc.DocType.DefaultViewType );
		}

		public virtual IView OpenView( IDocument doc, IViewType type )
		{
			// Invoke runs OpenView_ synchronously on the control's thread and returns its result,
			// cast back to IView.
			if( InvokeRequired )
			{
				OpenViewDelegate odelegate = OpenView_;
				return Invoke( odelegate, new object[] { doc, type } ) as IView;
			}
			else
			{
				return OpenView_( doc, type );
			}
		}

		private IView OpenView_( IDocument doc, IViewType type )
		{
			// An existing view is reused when it shows the same document and its runtime type
			// equals type.Object. Opening a document twice with the same view type therefore
			// selects the first tab.
			foreach( IView view in _Views )
			{
				if( view.Document == doc && view.GetType() == type.Object )
				{
					SelectView( view );
					return view;
				}
			}

			// CreateInstance may hand back a view already in _Views. In that case its existing tab
			// is selected and no second tab is added.
			IView newView = type.CreateInstance( doc );

			if( !_Browser.Visible )
			{
				_Browser.Visible = true;
			}

			TabPage tp = null;
			if( !_Views.Contains( newView ) )
			{
				tp = new TabPage( newView );
				_Browser.TabPages.Add( tp );
				_Views.Add( newView );
			}
			else
			{
				foreach( TabPage page in _Browser.TabPages )
				{
					if( page.Tag == newView )
					{
						tp = page;
						break;
					}
				}
			}
			
			if( tp != null )
				_Browser.SelectedTab = tp;

			return newView;
		}

		public void CloseView( IView view )
		{
			if( InvokeRequired )
			{
				CloseViewDelegate delegate_ = CloseView_;
				this.Invoke( delegate_, new object[] { view } );
			}
			else
			{
				CloseView_( view );
			}
		}

		private void CloseView_( IView view )
		{
			// The tab is located before the view leaves _Views, so the page can still be found and
			// disposed.
			TabPage page = null;
			foreach( TabPage tab in _Browser.TabPages )
			{
				if( tab.Tag == view )
				{
					page = tab;
					break;
				}
			}
			
			_Views.Remove( view );

			if( page != null )
			{
				_Browser.TabPages.Remove( page );
				page.Dispose();
			}

			// The view is also detached from its document and its control disposed, so a closed
			// view cannot be shown again.
			view.Document.Views.Remove( view );

			view.Control.Dispose();
		}

		#endregion

		private class TabPage : Galmeria.Studio.Forms.Browser.TabPage, IWeakEventListener
		{
			private IView view;

			public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
			{
				// Any PropertyChanged event reports true (handled). Only a "Text" change updates
				// the title; other event types return false.
				if (managerType == typeof(PropertyChangedEventManager))
				{
					PropertyChangedEventArgs args = e as PropertyChangedEventArgs;
					if (args != null)
					{
						if (args.PropertyName == "Text")
						{
							Document_TextChanged();
						}
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// The base constructor takes the document's current text as the tab title and the
			/// view's control as the page content.
			/// </summary>
			public TabPage(IView view)
				: base(view.Document.Text, view.Control)
			{
				this.view = view;
				this.Tag = view;
				try
				{
					// A weak listener means the document's event subscription does not keep this
					// tab page alive.
					PropertyChangedEventManager.AddListener(view.Document, this, "Text");
				}
				catch (NotImplementedException)
				{
					// Mono's WindowsBase has no PropertyChangedEventManager: there the title stays as opened.
				}
			}

			private void Document_TextChanged()
			{
				Title = view.Document.Text;
			}
		}

		#region Command

		/// <summary>
		/// Must be called once before OpenView, SelectView or CloseView, because those use
		/// _Browser.
		/// </summary>
		public void Create()
		{
			_Browser = new Galmeria.Studio.Forms.Browser.TabControl();
			_Browser.Dock = DockStyle.Fill;
			_Browser.IDEPixelBorder = false;
			_Browser.ClosePressed += OnViewClose;
			_Browser.SelectionChanged += OnActiveViewChanged;

			// 打开的第一个文档是不会显示的, 没有搞明白是什么原因, 应该是界面显示隐藏的问题, 
			// 现在改为 初始化为 不显示, 当有文档打开时显示
			_Browser.Visible = false;

			Controls.Add(_Browser);
		}

		/// <summary>
		/// Occurs when user close document
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnViewClose(object sender, EventArgs e)
		{
			// The close button acts on the currently selected tab.
			IView view = _Browser.SelectedTab.Tag as IView;
			CloseView( view );
			// No selected tab after closing means the last tab is gone, so the tab control is
			// hidden.
			if( _Browser.SelectedTab == null )
			{
				_Browser.Visible = false;
			}
		}

		/// <summary>
		/// Occurs when user changed the active view
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnActiveViewChanged( object sender, EventArgs e )
		{
			// A hidden control or no selection clears ActiveView and hides the tab control.
			if( _Browser.Visible && _Browser.SelectedTab != null )
			{
				IView view = _Browser.SelectedTab.Tag as IView;
				_ActiveView = view;
			}
            else
            {
				_ActiveView = null;
                _Browser.Visible = false;
            }

            // The studio's ActiveItem and undo context are updated only when a view is active.
            // Clearing the view leaves them as they were.
            if (_ActiveView != null)
            {
				Core.Studio.Instance.ActiveItem = _ActiveView.Document;
				Core.Studio.Instance.SetUndoContext(_ActiveView);
			}
		}

		#endregion

		/// <summary>
		/// The IControl members forward to the inherited UserControl members of the same names.
		/// </summary>
		void IControl.Show()
		{
			this.Show();
		}

		void IControl.Hide()
		{
			this.Hide();
		}


		System.Drawing.Point IControl.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}


		System.Drawing.Size IControl.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}


		string IControl.Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}


		bool IControl.Enabled
		{
			get
			{
				return this.Enabled;
			}
			set
			{
				this.Enabled = value;
			}
		}


		bool IControl.Visible
		{
			get
			{
				return this.Visible;
			}
			set
			{
				base.Visible = value;
			}
		}
	}
}
