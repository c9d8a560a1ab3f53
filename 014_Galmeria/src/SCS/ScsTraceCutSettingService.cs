/*
 * Adds a settings tab for trace-cut options, stored in the settings file TraceCut.config.
 * initialize registers the component as a settings add-in. activate then registers the file with
 * its serializer and a default options record, and this must happen before the tabs are requested.
 * Opening the tabs reloads the file, and closing the settings window saves it.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Galmeria.CAE;
using Galmeria.Common;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.Settings;
using Galmeria.Studio.Core;
using Galmeria.Studio;
using Galmeria.Utils;




namespace Galmeria.SCS
{
	public class ScsTraceCutSettingService : CwComponent, ISettingsAddIn
	{
		#region Methods

		public override int initialize()
		{
			CaeModule.SettingsService.AddSettingsAddIn( this );
			return base.initialize();
		}

		public override int activate()
		{
			SettingsManager.AddSettigs< ScsTraceCutOptions, Serializer< ScsTraceCutOptions > >( TraceCutConfigFileName, null, null );
			SettingsManager.AddSettingRecord( TraceCutConfigFileName, new ScsTraceCutOptions() );
			return base.activate();
		}

		#endregion

		public List<ISettingsControl> SettingsTabs
		{
			get
			{
				var lstTabs = new List<ISettingsControl>();

				var tab = new ScsTraceCutSettingsControl();
				// The file is reloaded each time the tabs are built, so the tab shows the stored
				// values.
				SettingsManager.LoadSetting( TraceCutConfigFileName );

				tab.SetSettings( TraceCutOptions );

				var sCtrl = new SettingsControl( "Сечения", "Система", tab );
				sCtrl.CloseSettingsWindow += TraceCutSettings_CloseSettingsWindow;
				lstTabs.Add( sCtrl );

				return lstTabs;
			}
		}

		/// <summary>
		/// Returns the first stored record. If there is none, it returns a new default instance
		/// that is not added to the manager.
		/// </summary>
		public ScsTraceCutOptions TraceCutOptions
		{
			get
			{
				List< ScsTraceCutOptions > oWireCome = SettingsManager.GetSettingRecords< ScsTraceCutOptions >( TraceCutConfigFileName );
				if ( oWireCome.Count == 0 )
					return new ScsTraceCutOptions();

				return oWireCome[ 0 ];
			}
		}

		void TraceCutSettings_CloseSettingsWindow( object sender, EventArgs e )
		{
			SettingsManager.SaveSetting( TraceCutConfigFileName );
		}

		void Save( Serializer< ScsTraceCutOptions > serializer )
		{
			serializer.Serialize( SerializePath, TraceCutOptions );
		}

		#region Properties


		string TraceCutConfigFileName
		{
			get
			{
				return "TraceCut.config";
			}
		}

		/// <summary>
		/// Returns an empty string when no directories service is available.
		/// </summary>
		string SerializePath
		{
			get
			{
				if ( Directories != null )
					return System.IO.Path.Combine( Directories.LocalUserSettings, TraceCutConfigFileName );

				return "";
			}
		}

		public static IDirectories Directories
		{
			get
			{
				return SettingsService.Directories;
			}
		}

		#endregion
	}
}
