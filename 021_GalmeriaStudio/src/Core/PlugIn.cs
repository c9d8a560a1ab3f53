/*
 * Represents one loaded add-in assembly and its extensions. InitializeExtensions creates one
 * extension object per type, and Connect passes the studio to each extension's OnConnect. Connect
 * then tells the extensions of plug-ins listed before this one in the parent system that this
 * plug-in has arrived. PlugInSystem is reachable only after a connect in which no OnConnect threw.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Core
{
	/// <summary>
	/// PlugIn class
	/// </summary>
	internal sealed class PlugIn : Item, IPlugIn
	{
		/// <summary>
		/// if true, extensions has been initialized
		/// </summary>
		private bool _isConnected;
		private string _path = "";
		private IExtension[] _extensions = new IExtension[0];
		private Assembly _assembly;

		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}

		public bool IsConnected
		{
			get { return _isConnected; }
			set { _isConnected = value; }
		}

		public IExtension[] Extensions
		{
			get { return _extensions; }
			set { _extensions = value; }
		}

		public Assembly Assembly
		{
			get { return _assembly; }
			set { _assembly = value; }
		}

		public void InitializeExtensions(Type[] types)
		{
			// The array keeps one slot per type, in order. A type that does not implement
			// IExtension leaves a null slot, which Connect skips.
			_extensions = new IExtension[types.Length];
			int index = 0;
			foreach (Type type in types)
			{
				IExtension extension = Activator.CreateInstance(type) as IExtension;
				_extensions[index] = extension;
				index++;
			}
		}

		public IPlugInSystem PlugInSystem
		{
			get
			{
				return IsConnected ? Parent as IPlugInSystem : null;
			}
		}

		public void Connect()
		{
			Trace.WriteLine("Plug-In " + Name + " Start OnConnect");

			// One try covers all OnConnect calls. The first exception stops the loop and leaves
			// IsConnected false, so PlugInSystem is null and no plug-in gets OnAddInsUpdate.
			try
			{
				foreach (IExtension extension in Extensions)
				{
					if (extension == null) continue;
					extension.OnConnect(Studio.Instance);
				}
				IsConnected = true;
			}
			catch (Exception e)
			{
                Utils.ExceptionLogger.Log(e);
			}

			// The walk stops at this plug-in, so only earlier ones are told. For plug-ins A, B and
			// C, connecting C notifies A and B.
			if (PlugInSystem != null)
			foreach (IPlugIn plugIn in PlugInSystem.PlugIns)
			{
				if (plugIn == this) break;

				Trace.WriteLine("\tPlug-In " + plugIn.Name + " Start OnAddInsUpdate");

				foreach (IExtension extension in plugIn.Extensions)
				{
					if (extension == null) continue;

					// Each call has its own try, so one failing extension does not keep the others
					// from being notified.
					try
					{
						extension.OnAddInsUpdate( Studio.Instance, this );
					}
					catch ( Exception e )
					{
						Utils.ExceptionLogger.Log( e );
					}
				}
				Trace.WriteLine("\tPlug-In " + plugIn.Name + " End OnAddInsUpdate");
			}

			Trace.WriteLine("Plug-In " + Name + " End OnConnect");
		}
	}
}
