/*
 * Shows a splash dialog on its own thread while the studio starts, lists each add-in reported to
 * it, and closes it on request or as soon as ExceptionLogger raises ExceptionOccured. Show creates
 * the Splash form and a thread, then starts the thread, which subscribes to exceptions and blocks
 * in ShowDialog. HideSplash unsubscribes, asks the splash thread to close the form and clears the
 * thread reference. The thread and the form are static, so every instance's OnAddInsUpdate writes
 * to the one splash.
 */
using System;
using System.Threading;

using Galmeria.Studio.Core;
using Galmeria.Studio.UI.Forms;
using Galmeria.Utils;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.Core
{
	/// <summary>
	/// SplashExtension
	/// </summary>
	public class SplashExtension : IExtension
	{
		#region Private Fields

		/// <summary>
		/// _SplashThread
		/// </summary>
		private static Thread _SplashThread;

		/// <summary>
		/// _Splash
		/// </summary>
		private static Splash _Splash;

		#endregion Private Fields

		#region Public Methods

        #region Static SplashExtension Members

	    /// <summary>
	    /// Show
	    /// </summary>
	    public static void Show()
	    {
	        _SplashThread = new Thread(ShowSplash);
	        // The form is assigned before the thread starts, so ShowSplash always finds _Splash
	        // set.
	        _Splash = new Splash();
	        _SplashThread.Start();
	    }

	    #endregion Static SplashExtension Members

	    /// <summary>
	    /// ShowSplash
	    /// </summary>
	    private static void ShowSplash()
        {
            ExceptionLogger.ExceptionOccured += OnExceptionOccured;
            // ShowDialog runs this thread's message loop until the form is closed, and the thread
            // then ends.
            _Splash.ShowDialog();
        }

		/// <summary>
		/// HideSplash
		/// </summary>
		public static void HideSplash()
		{
			if (_SplashThread != null)
			{
                ExceptionLogger.ExceptionOccured -= OnExceptionOccured;
                // Close has to run on the thread that shows the dialog, so Invoke marshals it
                // there.
                _Splash.Invoke(new CloseDelegate(_Splash.Close));
				// With the thread cleared, a repeated HideSplash call does nothing.
				_SplashThread = null;
			}
		}

        #region IExtension Members implementation

	    public void OnAddInsUpdate(IStudio e, IPlugIn addin)
	    {
	        // Before Show has been called _Splash is null, so add-ins reported then are not
	        // listed.
	        if (_Splash != null)
	        {
	            _Splash.AddItem(addin);
	        }
	    }

	    #region OnConnect implementation

	    /// <summary>
	    /// OnConnect
	    /// </summary>
	    public void OnConnect( IStudio studio )
	    {
	    }

	    #endregion OnConnect implementation

	    #region OnDisconnect implementation

	    /// <summary>
	    /// OnDisconnect
	    /// </summary>
	    public void OnDisconnect( IStudio studio )
	    {
	    }

	    #endregion OnDisconnect implementation

	    #region OnStartUp implementation

	    /// <summary>
	    /// OnStartUp
	    /// </summary>
	    public void OnStartUp( IStudio studio )
	    {
	    }

	    #endregion OnStartUp implementation

	    #region OnShutDown implementation

	    /// <summary>
	    /// OnShutDown
	    /// </summary>
	    public void OnShutDown( IStudio studio )
	    {
	    }

	    #endregion OnShutDown implementation

	    #endregion IExtension Members

	    #endregion Public Methods


		#region Nested Types

		/// <summary>
		/// Matches the no-argument signature of Close so that it can be passed to Invoke.
		/// </summary>
		private delegate void CloseDelegate();
	
		#endregion Nested Types


		#region EventHandlers

        /// <summary>
        /// ExceptionOccured
        /// </summary>
        private static void OnExceptionOccured( object sender, EventArgs e )
	    {
            // Any logged exception closes the splash, on whichever thread raised the event.
            HideSplash();
        }

		#endregion EventHandlers
	}
}
