using System;
using System.Windows;

namespace Galmeria.Settings
{
	/// <summary>
	/// Lets listeners subscribe to CloseSettingsWindow through weak references, so a source control
	/// does not keep its listeners alive.
	/// </summary>
	public class CloseSettingsWindowWeakEventManager : WeakEventManager
	{
		#region Protected Methods

		protected override void StartListening (object source)
		{
			// Only ISettingsControl sources are expected; any other source gives null and throws
			// on subscribe.
			var src = source as ISettingsControl;
			src.CloseSettingsWindow += Changed;
		}

		private void Changed (object sender, EventArgs e)
		{
			DeliverEvent(sender, e);
		}

		protected override void StopListening (object source)
		{
			var src = source as ISettingsControl;
			src.CloseSettingsWindow -= Changed;
		}

		#endregion

		#region Public Methods



		/// <summary>
		/// Gets the current manager.
		/// </summary>
		private static CloseSettingsWindowWeakEventManager CurrentManager
		{
			// Creates one manager per type on first use and registers it with WeakEventManager.
			get
			{
				Type managerType = typeof (CloseSettingsWindowWeakEventManager);
				var manager = (CloseSettingsWindowWeakEventManager)GetCurrentManager(managerType);
				if (manager == null)
				{
					manager = new CloseSettingsWindowWeakEventManager();
					SetCurrentManager(managerType, manager);
				}
				return manager;
			}
		}

		public static void AddListener(ISettingsControl source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(ISettingsControl source, IWeakEventListener listener)
		{
			CurrentManager.ProtectedRemoveListener(source, listener);
		}

		#endregion
	}
}
