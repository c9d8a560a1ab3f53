/*
 * Provides the settings dialog and manages the color and layer configuration files. activate
 * registers both files with SettingsManager, and initialize enrolls the service itself as an
 * add-in. ShowSettings gathers tabs from all add-ins and shows them in a modal form. After the
 * form closes it notifies every tab and saves the system, color, layer and text style settings.
 * Text style records are kept in a field between building the tabs and saving them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Core;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using static Galmeria.CAE.CaeModule;

namespace Galmeria.Settings
	{
	public class SettingsService : ModuleBase.CwComponent, ISettingsAddIn
		{
		[NotCheckedFieldOrPropCwComponent]
		private readonly List<ISettingsAddIn> _addins = new List<ISettingsAddIn>();

		[NotCheckedFieldOrPropCwComponent]
		public const string ColorConfigFileName = "Colors.config";

		[NotCheckedFieldOrPropCwComponent]
		public const string LayerConfigFileName = "Layers.config";

		/// <summary>
		/// LocalUserSettings reads through this field, so it must be set before that property is
		/// used.
		/// </summary>
		[NotCheckedFieldOrPropCwComponent]
		private static IDirectories _directories;

		/// <summary>
		/// Refilled each time SettingsTabs builds the text tab, and unwrapped and saved when the
		/// dialog closes.
		/// </summary>
		[NotCheckedFieldOrPropCwComponent]
		private List<TextStyleSettingsRecordWraper> _textStyleSettings;

		[NotCheckedFieldOrPropCwComponent]
		private LayerSettings _layerSettings;

		[NotCheckedFieldOrPropCwComponent]
		private ColorSettings _colorSettings;

		public SettingsService()
			{
			// These instances back the properties; activate registers a separate new ColorSettings
			// object with SettingsManager.
			ColorSettings = new ColorSettings();
			LayerSettings = new LayerSettings();
			}

		public override int activate()
			{
			SettingsManager.AddSettigs<ColorSettingsRecord, TableFile>(ColorConfigFileName, new ColorSettings(), null);
			SettingsManager.AddSettigs<AcadSystemLayer, TableFile>(LayerConfigFileName);
			return base.activate();
			}

		public override int initialize()
			{
			AddSettingsAddIn(this);
			return base.initialize();
			}

		public void ShowSettings()
			{
			ShowSettings(typeof(SystemSettingsControl));
			}

		public static IDirectories Directories { get => _directories; set => _directories = value; }

		public void AddSettingsAddIn(ISettingsAddIn addin)
			{
			_addins.Add(addin);
			}

		private List<ISettingsControl> GetSettingsTabs()
			{
			List<ISettingsControl> controls = new List<ISettingsControl>();
			foreach (ISettingsAddIn addin in _addins)
				{
				controls.AddRange(addin.SettingsTabs);
				}
			return controls;
			}

		public List<ISettingsControl> SettingsTabs
			{
			get
				{
				// Builds new controls on every read. The color and layer settings are reloaded
				// first, so the tabs show stored values rather than earlier unsaved edits.
				List<ISettingsControl> settingsTabs = new List<ISettingsControl>();
				var control = new SystemSettingsControl();
				control.SetManager(CaeModule.SystemSettingsService);
				SettingsControl systemTab = new SettingsControl("Система", "Система", control);
				settingsTabs.Add(systemTab);
				ColorSettingsControl colorsControl = new ColorSettingsControl();
				SettingsControl colorsTab = new SettingsControl("Цвета", "Система", colorsControl);
				SettingsManager.LoadSetting(ColorConfigFileName);
				colorsControl.SetColorData(SettingsManager.GetSettingRecords<ColorSettingsRecord>(ColorConfigFileName));
				settingsTabs.Add(colorsTab);
				LayersSettingsControl layersControl = new LayersSettingsControl();
				SettingsControl layersTab = new SettingsControl("Слои", "Система", layersControl);
				SettingsManager.LoadSetting(LayerConfigFileName);
				layersControl.SetData(SettingsManager.GetSettingRecords<AcadSystemLayer>(LayerConfigFileName));
				settingsTabs.Add(layersTab);

				var textStyleMgr = ToolwareModule.AcadServices.TextStyleService;
				// The text tab is added only when a text style service is available; otherwise the
				// getter returns three tabs.
				if (textStyleMgr != null)
					{
					TextStylesSettingsControl textStylesControl = new TextStylesSettingsControl();
					List<TextStyleSettingsRecord> records = textStyleMgr.LoadTextSettings();
					_textStyleSettings = new List<TextStyleSettingsRecordWraper>();
					records.ForEach(x => _textStyleSettings.Add(new TextStyleSettingsRecordWraper(x)));
					textStylesControl.SetData(_textStyleSettings);
					textStylesControl.SetCurDocTextStyles(textStyleMgr.GetCurDocTextStyles());
					textStylesControl.SetDbTextStyles(textStyleMgr.GetDbTextStyles());
					textStylesControl.TextStyleManager = textStyleMgr;
					SettingsControl textStylesTab = new SettingsControl("Текст", "Система", textStylesControl);
					settingsTabs.Add(textStylesTab);
					}
				return settingsTabs;
				}
			}

		private void TextStyleSettingsTabCloseSettingsWindow()
			{
			// Does nothing if the text tab was never built. A failure while saving is logged
			// rather than rethrown.
			if (_textStyleSettings != null)
				{
				var settings = _textStyleSettings.Select(recordWraper => recordWraper.Record).ToList();
				try
					{
					var mgr = ToolwareModule.AcadServices.TextStyleService;
					mgr.SaveTextSettings(settings);
					}
				catch (Exception ex)
					{
					ExceptionLogger.Log(ex);
					}
				}
			}

		public string LocalUserSettings => Directories.LocalUserSettings;

		public LayerSettings LayerSettings { get => _layerSettings; private set => _layerSettings = value; }

		public ColorSettings ColorSettings { get => _colorSettings; private set => _colorSettings = value; }

		public CwColor GetColor(ColorTypes color)
			{
			// Looks the record up by the enum member's name; a missing record yields a default
			// CwColor.
			var colorRecord = SettingsManager.GetSettingRecord<ColorSettingsRecord>(ColorConfigFileName, Enum.GetName(typeof(ColorTypes), color));
			if (colorRecord == null)
				{
				return new CwColor();
				}
			else
				{
				return colorRecord.Color;
				}
			}

		public void ShowSettings(Type type)
			{
			var tabs = GetSettingsTabs();
			// With no tabs, the form is not shown and nothing is saved.
			if (tabs.Count == 0)
				{
				return;
				}
			using (SettingsForm form = new SettingsForm())
				{
				form.InitSettingsTabs(tabs, type);

				form.ShowDialog();
				}

			// Runs after the dialog closes, whatever its result, so the saves below also happen on
			// cancel.
			foreach (ISettingsControl tab in tabs)
				{
				tab.OnCloseSettingsWindow();
				}

			CaeModule.SystemSettingsService.Save();
			SettingsManager.SaveSetting(ColorConfigFileName);
			SettingsManager.SaveSetting(LayerConfigFileName);

			TextStyleSettingsTabCloseSettingsWindow();
			}
		}
	}
