/*
 * Stores a window's layout in an XML file and restores it: the window state and bounds, the values
 * of properties marked with SaveUserSettingAttribute on elements in the visual tree, the
 * neighbouring row or column sizes of each SaveGridSplitter with SaveSplitter set, and each
 * PropertyGridView's first column width. Save and Load both take the first settings item as the
 * SaveFormPositionControl, hold it in _saveFormPosition only for that call, and walk from its
 * TargetElement. The root holds an optional position element, one element per settings type, and a
 * splitters element; loading finds these by XPath, so their order does not matter. Exceptions are
 * logged when saving and dropped when loading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Galmeria.Utils;
using System.Xml;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Galmeria.Studio.Core;
using Galmeria.Studio.Utils;
using Galmeria.Studio.WPF;
using Galmeria.Studio.WPF.PropertyGrid;
using Galmeria.Studio.WPF.SaveFormPosition;

namespace Galmeria.Wpf
{
    public class SaveFormPositionSerializer : ISettingsSerializer
    {
        /// <summary>
        /// The control being saved or loaded. It is set after the input checks and reset to null in
        /// each finally block. Nested SaveFormPositionControl instances are compared against it so
        /// that panels owned by another control are skipped.
        /// </summary>
        private SaveFormPositionControl _saveFormPosition = null;
        /// <summary>
        /// Types whose user settings this instance has already written or read. It is never cleared
        /// and is shared by Save and Load, so each type is handled once per instance by whichever
        /// pass reaches it first. Two elements of the same type in one tree yield only the first
        /// one's settings.
        /// </summary>
        private readonly List<Type> _savedUserSettings = new List<Type>();

        #region SAVING
        public void Save(string path, List<ISettingItem> settings, Type recordType)
        {
            SaveGridSplitter.ResetCreatedCount();

            try
            {

                if (settings == null || settings.Count == 0)
                {
                    return;
                }

                // Nothing is written, and any existing file is left as it is, when
                // Directories.directories.LocalUserSettings is empty or just two backslashes; path
                // itself is not checked here.
                if (String.IsNullOrEmpty(Directories.directories.LocalUserSettings) || Directories.directories.LocalUserSettings == "\\\\")
                {
                    return;
                }

                // First of all, get the save-form
                var saveFormControl = settings[0] as SaveFormPositionControl;
                // Only the first settings item is looked at. If it is not a
                // SaveFormPositionControl, the method returns without writing.
                if (saveFormControl == null)
                {
                    return;
                }

                _saveFormPosition = saveFormControl;

                // Create XML-Document
                var settingsWithXmlWriter = new XmlWriterSettings { Indent = true };
                // XmlWriter.Create replaces any existing file at path, and disposing the writer
                // flushes and closes it.
                using (XmlWriter writer = XmlWriter.Create(path, settingsWithXmlWriter))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("SaveFormPosition");

                    // The position element is written only for SaveTargetEnum.Form, and Load reads
                    // it under the same condition.
                    if (saveFormControl.SaveTarget == SaveTargetEnum.Form)
                    {
                        SaveForm(saveFormControl, writer);
                    }

                    SaveUserSettings(writer);

                    // The splitters element is always written, even when the walk finds no
                    // splitter or property grid; Load's XPath queries then just return no nodes.
                    writer.WriteStartElement("splitters");
                    ProcessSaveSplitters(saveFormControl.TargetElement, writer);
                    writer.WriteEndElement(); // splitters

                    // WriteEndDocument closes the still open root element before the using block
                    // disposes the writer.
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any step are logged and not rethrown, so the caller cannot tell
                // from the return whether the file was written.
                ExceptionLogger.Log(ex);
            }
            finally
            {
                // Clearing the field makes the panel checks of a later call compare only against
                // that call's own control.
                _saveFormPosition = null;
            }
        }

        /// <summary>
        /// Writes the window state as its enum name, such as Maximized, and the parent window's
        /// four bounds under one position element.
        /// </summary>
        private void SaveForm(SaveFormPositionControl saveFormControl, XmlWriter writer)
        {
            writer.WriteStartElement("position");
            // Numbers use the current culture's ToString. A comma-decimal culture therefore writes
            // values like "12,5", which LoadForm parses in the current culture.
            writer.WriteElementString("state", saveFormControl.ParentWindow.WindowState.ToString());
            writer.WriteElementString("top", saveFormControl.ParentWindow.Top.ToString());
            writer.WriteElementString("left", saveFormControl.ParentWindow.Left.ToString());
            writer.WriteElementString("width", saveFormControl.ParentWindow.Width.ToString());
            writer.WriteElementString("height", saveFormControl.ParentWindow.Height.ToString());
            writer.WriteEndElement(); // position
        }

        /// <summary>
        /// Save everything that is marked using the <see cref="SaveUserSettingAttribute"/>
        /// </summary>
        /// <param name="writer"></param>
        private void SaveUserSettings(XmlWriter writer)
        {
            // Without a target element there is nothing to walk, so no settings elements are
            // written.
            if (_saveFormPosition.TargetElement == null)
            {
                return;
            }

            SaveUserSettings(_saveFormPosition.TargetElement, writer);
        }

        /// <summary>
        /// Save everything that is marked with the <see cref="SaveUserSettingAttribute"/> using some element
        /// </summary>
        /// <param name="frameworkElement"></param>
        /// <param name="writer"></param>
        private void SaveUserSettings(FrameworkElement frameworkElement, XmlWriter writer)
        {
            // Public properties carrying SaveUserSettingAttribute, inherited attributes included,
            // are collected by reflection on the element's runtime type.
            var userSettingProperties = new List<PropertyInfo>();

            foreach (PropertyInfo propertyInfo in frameworkElement.GetType().GetProperties())
            {
                var attributes = propertyInfo.GetCustomAttributes(typeof(SaveUserSettingAttribute), true);
                if (attributes.Length > 0)
                {
                    userSettingProperties.Add(propertyInfo);
                }
            }

            // A type is written only the first time it is met, whether in this walk or in an
            // earlier Save or Load on this instance. Its children are still visited either way.
            if (userSettingProperties.Count > 0 && !_savedUserSettings.Contains(frameworkElement.GetType()))
            {
                _savedUserSettings.Add(frameworkElement.GetType());

                string nameMask;
                // The element name becomes part of the wrapper name: a type MyView named main
                // gives MyViewmainSettings, and an unnamed one gives MyViewSettings.
                if (String.IsNullOrEmpty(frameworkElement.Name))
                {
                    nameMask = "{0}Settings";
                }
                else
                {
                    nameMask = "{0}" + frameworkElement.Name + "Settings";
                }

                // Backticks are dropped, so a generic type name such as List`1 becomes List1,
                // which is a valid XML element name.
                writer.WriteStartElement(String.Format(nameMask, frameworkElement.GetType().Name.Replace("`", "")));

                foreach (PropertyInfo propertyInfo in userSettingProperties)
                {
                    // A null property value is written as an empty element.
                    writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(frameworkElement, null)?.ToString());
                }

                writer.WriteEndElement(); // usersetting(s)
            }

            // Recursion follows visual children only. A child that is not a FrameworkElement is
            // skipped together with everything below it.
            int childrenCount = VisualTreeHelper.GetChildrenCount(frameworkElement);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(frameworkElement, i) as FrameworkElement;

                if (child != null)
                {
                    SaveUserSettings(child, writer);
                }
            }
        }

        /// <summary>
        /// Walks the content chain from a ContentControl. A PropertyGridView is saved first, and
        /// then its Content is followed when it is a ContentControl, a Panel or a TabControl.
        /// </summary>
        private void ProcessSaveSplitters(ContentControl contentControl, XmlWriter writer)
        {
            if (contentControl is PropertyGridView)
            {
                SavePropertyGrid(contentControl as PropertyGridView, writer);
            }

            if (contentControl.Content is ContentControl)
            {
                ProcessSaveSplitters(contentControl.Content as ContentControl, writer);
            }

            if (contentControl.Content is Panel)
            {
                ProcessSavePanel(contentControl.Content as Panel, writer);
            }

            if (contentControl.Content is TabControl)
            {
                // Items that are not ContentControl, for example plain data items, are skipped.
                foreach (var tabItem in (contentControl.Content as TabControl).Items.OfType<ContentControl>())
                {
                    ProcessSaveSplitters(tabItem as ContentControl, writer);
                }
            }
        }

        /// <summary>
        /// Visits each child of a panel: nested panels first, then saved splitters when the panel
        /// is a Grid, then ContentControl children, whether reached directly or through a
        /// ContentPresenter.
        /// </summary>
        private void ProcessSavePanel(Panel panel, XmlWriter writer)
        {
            // A panel that directly holds a SaveFormPositionControl other than the one being saved
            // belongs to that control's own file, so it and everything below it are skipped. Only
            // the first such control in the panel is compared.
            if (panel.Children.OfType<SaveFormPositionControl>().ToList().Count() > 0 && panel.Children.OfType<SaveFormPositionControl>().ToList().First() != _saveFormPosition)
            {
                return;
            }

            foreach (var element in panel.Children)
            {
                Panel childPanel = element as Panel;
                if (childPanel != null)
                {
                    ProcessSavePanel(childPanel, writer);
                }

                // Splitters are looked at only when the parent is a Grid.
                Grid grid = panel as Grid;
                if (grid != null)
                {
                    var gridSplitter = element as SaveGridSplitter;

                    if (gridSplitter != null && gridSplitter.SaveSplitter)
                    {
                        writer.WriteStartElement("splitter");
                        // InstId, as a string, is the key Load uses to match this entry back to a
                        // splitter.
                        writer.WriteElementString("name", gridSplitter.InstId.ToString());

                        int column = Grid.GetColumn(gridSplitter);
                        int row = Grid.GetRow(gridSplitter);

                        // A splitter counts as separating rows when it is vertically centred or
                        // resizes rows; every other splitter is treated as separating columns.
                        if (gridSplitter.VerticalAlignment == VerticalAlignment.Center || gridSplitter.ResizeDirection == GridResizeDirection.Rows)
                        {
                            RowDefinition prevRowDefinition = null;
                            RowDefinition nextRowDefinition = null;

                            // A missing neighbour, as for a splitter in the first or last row, is
                            // written as 0.
                            if (row - 1 >= 0)
                            {
                                prevRowDefinition = grid.RowDefinitions[row - 1];
                            }

                            if (row + 1 < grid.RowDefinitions.Count)
                            {
                                nextRowDefinition = grid.RowDefinitions[row + 1];
                            }

                            // The values are rendered pixel sizes in the current culture. For
                            // example, a splitter in row 1 between a 300 high row 0 and a 100 high
                            // row 2 writes before 300 and after 100.
                            writer.WriteElementString("before", prevRowDefinition != null ? prevRowDefinition.ActualHeight.ToString() : "0");
                            writer.WriteElementString("after", nextRowDefinition != null ? nextRowDefinition.ActualHeight.ToString() : "0");
                            writer.WriteEndElement();
                        }
                        else
                        {
                            ColumnDefinition prevColumnDefinition = null;
                            ColumnDefinition nextColumnDefinition = null;

                            if (column - 1 >= 0)
                            {
                                prevColumnDefinition = grid.ColumnDefinitions[column - 1];
                            }

                            if (column + 1 < grid.ColumnDefinitions.Count)
                            {
                                nextColumnDefinition = grid.ColumnDefinitions[column + 1];
                            }

                            writer.WriteElementString("before", prevColumnDefinition != null ? prevColumnDefinition.ActualWidth.ToString() : "0");
                            writer.WriteElementString("after", nextColumnDefinition != null ? nextColumnDefinition.ActualWidth.ToString() : "0");
                            writer.WriteEndElement();
                        }
                    }
                }

                // Children hosted in a ContentPresenter are unwrapped to their content, so a
                // ContentControl inside one is still walked. A presenter with null content stays
                // as it is and matches nothing.
                object realChild = element;
                var contentpresenter = element as ContentPresenter;

                if (contentpresenter != null && contentpresenter.Content != null)
                {
                    realChild = contentpresenter.Content;
                }

                ContentControl contentControl = realChild as ContentControl;

                if (contentControl != null)
                {
                    ProcessSaveSplitters(contentControl, writer);
                }
            } // foreach
        }

        /// <summary>
        /// Writes the grid's name and its FirstColumnWidth in the current culture. On loading, the
        /// name is the lookup key and the width is parsed in the current culture again.
        /// </summary>
        private void SavePropertyGrid(PropertyGridView propertyGrid, XmlWriter writer)
        {
            if (propertyGrid != null)
            {
                writer.WriteStartElement("propertyGrid");
                writer.WriteElementString("name", propertyGrid.Name);
                writer.WriteElementString("FirstColumnWidth", propertyGrid.FirstColumnWidth.ToString());
                writer.WriteEndElement();
            }
        }
        #endregion

        #region LOADING
        /// <summary>
        /// Applies a saved file in the same three steps as Save, after checking that the file
        /// exists. Unlike Save, it does not check the local user settings directory.
        /// </summary>
        public void Load(List<ISettingItem> settings, string path, Type recordType)
        {
            SaveGridSplitter.ResetCreatedCount();
            try
            {
                if (!File.Exists(path))
                {
                    return;
                }

                if (settings == null || settings.Count == 0)
                {
                    return;
                }

                // First of all, get the save-form
                var saveFormControl = settings[0] as SaveFormPositionControl;
                if (saveFormControl == null)
                {
                    return;
                }

                _saveFormPosition = saveFormControl;

                // Read document here
                var xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities that the file references are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);

                if (xmlDoc.DocumentElement == null)
                {
                    return;
                }

                if (saveFormControl.SaveTarget == SaveTargetEnum.Form)
                {
                    LoadForm(saveFormControl, xmlDoc);
                }

                LoadUserSettings(xmlDoc);

                ProcessSplittersOnContentElement(saveFormControl.TargetElement, xmlDoc);
            }
            catch (Exception)
            {
                // Loading settings SHOULD NOT crash, so ignore any exception here
                // and just don't load anything, since we can't show any error message here.
            }
            finally
            {
                _saveFormPosition = null;
            }
        }

        private void LoadUserSettings(XmlDocument document)
        {
            if (_saveFormPosition.TargetElement == null)
            {
                return;
            }

            LoadUserSettings(_saveFormPosition.TargetElement, document);
        }

        /// <summary>
        /// Mirrors the saving walk, using the same reflection, the same once-per-type set and the
        /// same element names, with the property name appended as an XPath step.
        /// </summary>
        private void LoadUserSettings(FrameworkElement frameworkElement, XmlDocument document)
        {
            if (document.DocumentElement == null)
            {
                return;
            }

            var userSettingProperties = new List<PropertyInfo>();

            foreach (PropertyInfo propertyInfo in frameworkElement.GetType().GetProperties())
            {
                var attributes = propertyInfo.GetCustomAttributes(typeof(SaveUserSettingAttribute), true);
                if (attributes.Length > 0)
                {
                    userSettingProperties.Add(propertyInfo);
                }
            }

            if (userSettingProperties.Count > 0 && !_savedUserSettings.Contains(frameworkElement.GetType()))
            {
                _savedUserSettings.Add(frameworkElement.GetType());

                string nameMask;
                if (String.IsNullOrEmpty(frameworkElement.Name))
                {
                    // For a type MyView named main and a property Width, the query is
                    // MyViewmainSettings/Width, relative to the root, which matches the element
                    // Save wrote directly under it.
                    nameMask = "{0}Settings/{1}";
                }
                else
                {
                    nameMask = "{0}" + frameworkElement.Name + "Settings/{1}";
                }

                foreach (PropertyInfo propertyInfo in userSettingProperties)
                {
                    var node = document.DocumentElement.SelectSingleNode(String.Format(nameMask, frameworkElement.GetType().Name.Replace("`", ""), propertyInfo.Name));

                    // A property without a saved node keeps its current value.
                    if (node != null)
                    {
                        // A value that fails to convert throws, and Load's catch then ends the
                        // whole load, so later properties, splitters and grids are not restored.
                        propertyInfo.SetValue(frameworkElement, GetValFromXmlNode(propertyInfo, node), null);
                    }
                }
            }

            int childrenCount = VisualTreeHelper.GetChildrenCount(frameworkElement);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(frameworkElement, i) as FrameworkElement;

                if (child != null)
                {
                    LoadUserSettings(child, document);
                }
            }
        }

        /// <summary>
        /// Turns a node's text into a value for the property type. Strings are taken as they are,
        /// enums are parsed ignoring case, the listed primitives are parsed in the current culture,
        /// other primitives go through Convert.ChangeType, and every other type yields null.
        /// </summary>
        private object GetValFromXmlNode(PropertyInfo propertyInfo, XmlNode xmlNode)
        {
            if (!propertyInfo.PropertyType.IsPrimitive && !propertyInfo.PropertyType.IsEnum)
            {
                if (propertyInfo.PropertyType == typeof(String))
                {
                    return xmlNode.InnerText;
                }
                else
                {
                    // Non-primitive types other than string, such as DateTime or decimal, get
                    // null, which the caller passes straight to SetValue.
                    return null;
                }
            }
            else
            {
                if (propertyInfo.PropertyType == typeof(String))
                {
                    return xmlNode.InnerText;
                }
                
                if (propertyInfo.PropertyType.IsValueType)
                {
                    if (propertyInfo.PropertyType.IsEnum)
                    {
                        // Enums are not primitive, so they are routed here explicitly above.
                        return Enum.Parse(propertyInfo.PropertyType, xmlNode.InnerText, true);
                    }

                    #region PRIMITIVE VALUE TYPES

                    if (propertyInfo.PropertyType == typeof(double))
                    {
                        return double.Parse(xmlNode.InnerText);
                    }

                    if (propertyInfo.PropertyType == typeof(float))
                    {
                        return float.Parse(xmlNode.InnerText);
                    }

                    if (propertyInfo.PropertyType == typeof(int))
                    {
                        return int.Parse(xmlNode.InnerText);
                    }

                    if (propertyInfo.PropertyType == typeof(byte))
                    {
                        return byte.Parse(xmlNode.InnerText);
                    }

                    if (propertyInfo.PropertyType == typeof(long))
                    {
                        return long.Parse(xmlNode.InnerText);
                    }

                    #endregion

                    // Remaining primitives such as bool, char or short are converted from the
                    // text, so a bool saved as True loads as true.
                    return Convert.ChangeType(xmlNode.InnerText, propertyInfo.PropertyType);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Restores the parent window from the position element. A Maximized state is applied
        /// first; then width and height are capped to the work area, and each bound that is zero or
        /// more is set.
        /// </summary>
        private void LoadForm(SaveFormPositionControl saveFormControl, XmlDocument document)
        {
            if (document.DocumentElement != null)
            {
                XmlNode node = document.DocumentElement.SelectSingleNode("position/state");
                string sWinState = "";
                if (node != null)
                {
                    sWinState = node.InnerText.Trim();
                }

                // -1 marks a missing value. Any bound that is absent, or that was saved as
                // negative (such as a window left of the primary screen), is left unchanged.
                double top = -1, left = -1, width = -1, height = -1;
                node = document.DocumentElement.SelectSingleNode("position/top");
                if (node != null)
                {
                    // Parsed in the current culture, matching how SaveForm writes the values.
                    top = double.Parse(node.InnerText.Trim());
                }

                node = document.DocumentElement.SelectSingleNode("position/left");
                if (node != null)
                {
                    left = double.Parse(node.InnerText.Trim());
                }

                node = document.DocumentElement.SelectSingleNode("position/width");
                if (node != null)
                {
                    width = double.Parse(node.InnerText.Trim());
                }

                node = document.DocumentElement.SelectSingleNode("position/height");
                if (node != null)
                {
                    height = double.Parse(node.InnerText.Trim());
                }

                // Only Maximized is restored; a saved Normal or Minimized state leaves the current
                // WindowState as it is.
                if (sWinState == WindowState.Maximized.ToString())
                {
                    saveFormControl.ParentWindow.WindowState = WindowState.Maximized;
                }

                // SystemParameters.WorkArea is the primary screen's work area, so a saved width of
                // 2500 with a 1920 wide work area is set as 1920. Top and left are not capped.
                Rect workArea = SystemParameters.WorkArea;

                if (height > workArea.Height)
                {
                    height = workArea.Height;
                }

                if (width > workArea.Width)
                {
                    width = workArea.Width;
                }

                if (left >= 0)
                {
                    saveFormControl.ParentWindow.Left = left;
                }

                if (top >= 0)
                {
                    saveFormControl.ParentWindow.Top = top;
                }

                if (width >= 0)
                {
                    saveFormControl.ParentWindow.Width = width;
                }

                if (height >= 0)
                {
                    saveFormControl.ParentWindow.Height = height;
                }
            }
        }

        /// <summary>
        /// Restores splitters and property grid widths under a ContentControl in two phases. It
        /// first reads every saved splitter and propertyGrid entry into dictionaries, then walks a
        /// TabControl's items or a Panel's children and applies matching entries. Nested
        /// ContentControls in the panel are handled by calling this method again, which reads the
        /// document again.
        /// </summary>
        public void ProcessSplittersOnContentElement(ContentControl contentControl, XmlDocument document)
        {
            var splitters = new Dictionary<string, double[]>();
            var propertySplitters = new Dictionary<string, double>();

            if (document.DocumentElement != null && document.DocumentElement.SelectNodes("splitters/splitter") != null)
            {
                // Get all available splitters
                foreach (XmlNode node in document.DocumentElement.SelectNodes("splitters/splitter"))
                {
                    XmlNode subNode = node.SelectSingleNode("name");
                    string sName = "";
                    if (subNode != null)
                    {
                        sName = subNode.InnerText.Trim();
                    }

                    // A splitter without a before or after node keeps an empty string, which
                    // double.Parse rejects, and the load then ends through Load's catch.
                    string sBefore = "", sAfter = "";
                    subNode = node.SelectSingleNode("before");
                    if (subNode != null)
                    {
                        sBefore = subNode.InnerText.Trim();

                        // Make sure we have a "," instead of a "." then parsing
                        sBefore = sBefore.Replace('.', ',');
                    }

                    subNode = node.SelectSingleNode("after");
                    if (subNode != null)
                    {
                        sAfter = subNode.InnerText.Trim();
                        // Make sure we have a "," instead of a "." then parsing
                        sAfter = sAfter.Replace('.', ',');
                    }

                    // Together with the replacements above, this accepts both separators: 12.5 and
                    // 12,5 both become 12,5 and parse as 12.5 with this comma-decimal format.
                    var provider = new System.Globalization.NumberFormatInfo {NumberDecimalSeparator = ","};
                    // Dictionary.Add throws on a repeated splitter name, which also ends the load.
                    // Entries without a name node are stored under the empty string.
                    splitters.Add(sName, new[] { double.Parse(sBefore, provider), double.Parse(sAfter, provider) } );
                }

                // Property grid widths are parsed in the current culture, as SaveForm's numbers
                // are, and the first entry for a given name wins.
                foreach (XmlNode node in document.DocumentElement.SelectNodes("splitters/propertyGrid"))
                {
                    XmlNode subNode = node.SelectSingleNode("name");

                    if (subNode != null)
                    {
                        string name = subNode.InnerText.Trim();
                        if (!propertySplitters.ContainsKey(name))
                        {
                            subNode = node.SelectSingleNode("FirstColumnWidth");

                            if (subNode != null)
                            {
                                propertySplitters.Add(name, double.Parse(subNode.InnerText.Trim()));
                            }
                        }
                    }
                }
            }

            // Start with form or tabcontrol
            var tabControl = contentControl.Content as TabControl;
            // Each tab's content is processed with no parent panel, so a splitter placed directly
            // as tab content is not applied, while panels inside it are.
            if (tabControl != null)
            {
                foreach (object child in tabControl.Items)
                {
                    // Tab items that are not ContentControl, for example plain data items, are skipped.
                    ProcessLoadElement(null, (child as ContentControl)?.Content, splitters, propertySplitters);
                }
            }

            var panel = contentControl.Content as Panel;
            if (panel != null)
            {
                // A Grid at the top is processed itself; for any other panel, only its Grid and
                // ContentControl children are processed.
                if (panel is Grid)
                {
                    ProcessPanelLoad(panel as Grid, splitters, propertySplitters);
                }

                foreach (object child in panel.Children)
                {
                    if (child is Grid)
                    {
                        ProcessPanelLoad(child as Grid, splitters, propertySplitters);
                    }

                    if (child is ContentControl)
                    {
                        var childAsControl = child as ContentControl;
                        ProcessSplittersOnContentElement(childAsControl, document);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same ownership skip as ProcessSavePanel, then hands each child, unwrapped
        /// from a ContentPresenter, to ProcessLoadElement with this panel as its parent.
        /// </summary>
        private void ProcessPanelLoad(Panel panel, Dictionary<string, double[]> splitters, Dictionary<string, double> propertySplitters)
        {
            if (panel.Children.OfType<SaveFormPositionControl>().ToList().Count() > 0 && panel.Children.OfType<SaveFormPositionControl>().ToList().First() != _saveFormPosition)
            {
                return;
            }

            foreach (object child in panel.Children)
            {
                // A presenter with null content passes null on, and null matches none of the
                // checks in ProcessLoadElement.
                object realChild = child is ContentPresenter ? (child as ContentPresenter).Content : child;
                ProcessLoadElement(panel, realChild, splitters, propertySplitters);
            } // foreach
        }

        /// <summary>
        /// Handles one element. It descends into ContentControl content, sets a PropertyGridView's
        /// first column width when its name was saved, and descends into panels. When the parent is
        /// a Grid, it also restores a saved splitter's neighbouring rows or columns.
        /// </summary>
        private void ProcessLoadElement(Panel panel, object realChild, Dictionary<string, double[]> splitters, Dictionary<string, double> propertySplitters)
        {
            if (realChild is ContentControl)
            {
                ProcessLoadElement(null, (realChild as ContentControl).Content, splitters, propertySplitters);
            }

            if (realChild is PropertyGridView)
            {
                var propertyGridView = realChild as PropertyGridView;

                double width;
                if (propertySplitters.TryGetValue(propertyGridView.Name, out width))
                {
                    propertyGridView.FirstColumnWidth = width;
                }
            }

            var panelChild = realChild as Panel;
            if (panelChild != null)
            {
                ProcessPanelLoad(panelChild, splitters, propertySplitters);
            }

            var panelAsGrid = panel as Grid;
            // Splitters are only applied inside a Grid. Calls with a null or non-Grid panel end
            // here after the descent steps above, which also skips the final content-panel step
            // below.
            if (panelAsGrid == null)
            {
                return;
            }

            var splitter = realChild as SaveGridSplitter;
            if (splitter != null && splitter.SaveSplitter)
            {
                // Check if we have this splitter in our list ...
                if (splitters.ContainsKey(splitter.InstId.ToString()))
                {
                    int column = Grid.GetColumn(splitter);
                    int row = Grid.GetRow(splitter);

                    // The orientation test is the same as in ProcessSavePanel, so each entry is
                    // read back into the same pair of rows or columns it was taken from.
                    if (splitter.VerticalAlignment == VerticalAlignment.Center || splitter.ResizeDirection == GridResizeDirection.Rows)
                    {
                        // Horizontale Splitter
                        if (row - 1 >= 0)
                        {
                            // Saved pixel sizes become star weights: before 300 and after 100 give
                            // 300* and 100*, so these rows share their space 3 to 1 whatever the
                            // window size.
                            panelAsGrid.RowDefinitions[row - 1].Height = new GridLength(splitters[splitter.InstId.ToString()][0], GridUnitType.Star);
                        }

                        if (row + 1 < panelAsGrid.RowDefinitions.Count)
                        {
                            panelAsGrid.RowDefinitions[row + 1].Height = new GridLength(splitters[splitter.InstId.ToString()][1], GridUnitType.Star);
                        }
                    }
                    else
                    {
                        // Vertikale Splitter
                        if (column - 1 >= 0)
                        {
                            panelAsGrid.ColumnDefinitions[column - 1].Width = new GridLength(splitters[splitter.InstId.ToString()][0], GridUnitType.Star);
                        }

                        if (column + 1 < panelAsGrid.ColumnDefinitions.Count)
                        {
                            panelAsGrid.ColumnDefinitions[column + 1].Width = new GridLength(splitters[splitter.InstId.ToString()][1], GridUnitType.Star);
                        }
                    }
                }
            }

            // Weiter in die Children rein
            var contentControl = realChild as ContentControl;
            if (contentControl != null && contentControl.Content is Panel)
            {
                ProcessPanelLoad(contentControl.Content as Panel, splitters, propertySplitters);
            }
        }

        #endregion
    }
}
