/*
 * Delivers PropertyChanged events to IWeakEventListener objects without the source holding them
 * strongly. AddListener and RemoveListener go to a manager that is created on first use and
 * registered with WeakEventManager. WPF calls StartListening when a source gets its first listener
 * and StopListening after its last one, and each raised event passes through DeliverEvent to the
 * listeners' ReceiveWeakEvent.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Galmeria.Wpf.WeekEventManagers
{
	internal class PropertyChangedWeakEventManager : WeakEventManager
	{
		protected override void StartListening(object source)
		{
			INotifyPropertyChanged propertyChanged = source as INotifyPropertyChanged;
			propertyChanged.PropertyChanged += ItemCategoryChanged;
		}

		void ItemCategoryChanged(object sender, System.EventArgs e)
		{
			base.DeliverEvent(sender, e);
		}

		protected override void StopListening(object source)
		{
			INotifyPropertyChanged propertyChanged = source as INotifyPropertyChanged;
			propertyChanged.PropertyChanged -= ItemCategoryChanged;
		}

		private static PropertyChangedWeakEventManager CurrentManager
		{
			get
			{
				Type managerType = typeof(PropertyChangedWeakEventManager);
				// GetCurrentManager returns null until a manager of this type is registered, so
				// the first call creates and registers one.
				PropertyChangedWeakEventManager manager = (PropertyChangedWeakEventManager)WeakEventManager.GetCurrentManager(managerType);
				if (manager == null)
				{
					manager = new PropertyChangedWeakEventManager();
					WeakEventManager.SetCurrentManager(managerType, manager);
				}
				return manager;
			}
		}

		public static void AddListener(INotifyPropertyChanged source, System.Windows.IWeakEventListener listener)
		{
			CurrentManager.ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(INotifyPropertyChanged source, System.Windows.IWeakEventListener listener)
		{
			CurrentManager.ProtectedRemoveListener(source, listener);
		}
	}
}
