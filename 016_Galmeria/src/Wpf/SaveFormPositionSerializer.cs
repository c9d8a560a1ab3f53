/*
 * Saves a window's layout to an XML file and restores it. The layout covers window position and
 * state, properties tagged with SaveUserSettingAttribute anywhere in the visual tree, the
 * neighbour sizes of grid splitters, and the first-column widths of property grids. Save and Load
 * take settings[0] as the SaveFormPositionControl and hold it in _saveFormPosition only for the
 * length of the call, clearing it in finally. The private helpers that read that field therefore
 * work only inside those calls. Save writes, under a SaveFormPosition root, a position element,
 * one settings element per tagged type and a splitters element. Load reads the same paths back
 * with XPath and applies them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Galmeria.Studio.Core;
using Galmeria.Studio.Utils;
using System.Xml;
using System.IO;
using Galmeria.Studio.WPF.SaveFormPosition;
using Galmeria.Utils;

namespace Galmeria.Wpf
{
    public class SaveFormPositionSerializer : ISettingsSerializer
    {
        /// <summary>
        /// Holds the control being saved or loaded. The panel walkers use it to tell this form's
        /// panels apart from panels that carry a different SaveFormPositionControl.
        /// </summary>
        private SaveFormPositionControl _saveFormPosition;

        public void Save(string path, List<ISettingItem> settings, Type recordType)
        {
            // Both Save and Load reset the counter first. Splitter records are matched between the
            // two passes only by InstId text.
            SaveGridSplitter.ResetCreatedCount();
            try
            {
                // With no settings there is nothing to save, and no file is created.
                if ((settings == null) || (settings.Count == 0))
                {
                    return;
                }

                // No file is written when the LocalUserSettings directory is empty or equals the
                // two-backslash string. The check is on that directory, not on path.
                if (string.IsNullOrEmpty(Directories.directories.LocalUserSettings) || (Directories.directories.LocalUserSettings == "\\\\"))
                {
                    return;
                }

                // Only the first settings item is used. If it is not a SaveFormPositionControl,
                // the call returns without writing.
                var positionControl = settings[0] as SaveFormPositionControl;
                if (positionControl == null)
                {
                    return;
                }

                _saveFormPosition = positionControl;

                var wset = new XmlWriterSettings { Indent = true };
                // XmlWriter.Create opens path with create mode, replacing any existing file. A
                // failure after this point leaves whatever the writer had flushed before disposal.
                using (var writer = XmlWriter.Create(path, wset))
                {
                    writer.WriteStartDocument();

                    // insert root settings element
                    writer.WriteStartElement("SaveFormPosition");

                    // Save form position
                    if (positionControl.SaveTarget == SaveTargetEnum.Form)
                    {
                        // Position is written only for Form targets, and Load reads it back only
                        // for them too.
                        SaveForm(positionControl, writer);
                    }

                    // Tagged-property elements come between position and splitters, directly under
                    // the root.
                    SaveUserSettings(writer);

                    // Save splitter position
                    writer.WriteStartElement("splitters");
                    // Property grids found during this walk are also written inside splitters,
                    // which is where Load looks for them.
                    ProcessSaveSplitters(positionControl.TargetElement, writer);
                    writer.WriteEndElement();

                    // Close root element.
                    writer.WriteEndDocument();
                }
            }
            catch (Exception exception)
            {
                // Save failures are logged, not rethrown, so the caller cannot tell whether a file
                // was written.
                Galmeria.Studio.Utils.ExceptionLogger.Log(exception);
            }
            finally
            {
                // Cleared on every exit, including the early returns, so no later call sees a
                // stale control.
                _saveFormPosition = null;
            }
        }

        private void SaveForm(SaveFormPositionControl saveFormControl, XmlWriter writer)
        {
            writer.WriteStartElement("position");

            // Writes Normal, Minimized or Maximized. Load acts only on Maximized.
            writer.WriteElementString("state", saveFormControl.ParentWindow.WindowState.ToString());

            // Numbers use current-culture ToString, and LoadForm parses them with current-culture
            // double.Parse. A file saved under one decimal separator may fail to load under
            // another.
            writer.WriteElementString("top", saveFormControl.ParentWindow.Top.ToString());
            writer.WriteElementString("left", saveFormControl.ParentWindow.Left.ToString());
            writer.WriteElementString("width", saveFormControl.ParentWindow.Width.ToString());
            writer.WriteElementString("height", saveFormControl.ParentWindow.Height.ToString());


            writer.WriteEndElement();
        }

        /// <summary>
        /// Shared by the save and load walks and never cleared. Each element type is handled at
        /// most once per serializer instance, so only the first element of a type met depth-first
        /// has its tagged properties written or read.
        /// </summary>
        readonly List<Type> _savedUserSettings = new List<Type>();

        private void SaveUserSettings(XmlWriter writer)
        {
            // Without a target element there is nothing to walk, and no settings elements are
            // written.
            if (_saveFormPosition.TargetElement == null)
            {
                return;
            }

            SaveUserSettings(_saveFormPosition.TargetElement, writer);
        }

        /// <summary>
        /// Collects the public properties that carry SaveUserSettingAttribute, including inherited
        /// ones. It writes them once per element type, then recurses into every FrameworkElement
        /// child of the visual tree.
        /// </summary>
        private void SaveUserSettings(FrameworkElement frameworkElement, XmlWriter writer)
        {
            var propsWithAttr = new List<PropertyInfo>();
            foreach (var propertyInfo in frameworkElement.GetType().GetProperties())
            {
                var customAttributes = propertyInfo.GetCustomAttributes(typeof(SaveUserSettingAttribute), true);
                if (customAttributes.Length > 0)
                {
                    propsWithAttr.Add(propertyInfo);
                }
            }

            // Elements with no tagged properties, or whose type was already written, still have
            // their children walked. Only the writing is skipped.
            if ((propsWithAttr.Count > 0) && (!_savedUserSettings.Contains(frameworkElement.GetType())))
            {
                _savedUserSettings.Add(frameworkElement.GetType());
                string format1;
                if (string.IsNullOrEmpty(frameworkElement.Name))
                {
                    format1 = "{0}Settings";
                }
                else
                {
                    // The element name sits between type name and suffix. Type MyView named Left
                    // gives MyViewLeftSettings, and an unnamed one gives MyViewSettings. Backticks
                    // are stripped, so Foo`1 becomes Foo1.
                    format1 = "{0}" + frameworkElement.Name + "Settings";
                }

                writer.WriteStartElement(string.Format(format1, frameworkElement.GetType().Name.Replace("`", "")));
                foreach (var propertyInfo in propsWithAttr)
                {
                    // A marked property that is null is written as an empty element.
                    writer.WriteElementString(propertyInfo.Name, propertyInfo.GetValue(frameworkElement, null)?.ToString());
                }

                writer.WriteEndElement();
            }

            var count = VisualTreeHelper.GetChildrenCount(frameworkElement);
            for (int i = 0; i < count; i++)
            {
                // Visual children that are not FrameworkElements are skipped along with their
                // subtrees.
                var child = VisualTreeHelper.GetChild(frameworkElement, i) as FrameworkElement;
                if (child != null)
                {
                    SaveUserSettings(child, writer);
                }
            }
        }

        /// <summary>
        /// Walks a ContentControl. It writes a property grid when the control is one, then follows
        /// Content into a nested ContentControl, a Panel, or each item of a TabControl. Tab items
        /// that are not ContentControls arrive as null and return at once.
        /// </summary>
        private void ProcessSaveSplitters(ContentControl contentControl, XmlWriter writer)
        {
            if (contentControl == null)
            {
                return;
            }

            if (contentControl is IPropertyGridViewCrutch)
            {
                SavePropertyGrid(contentControl as IPropertyGridViewCrutch, writer);
            }

            if (contentControl.Content is ContentControl)
            {
                ProcessSaveSplitters(contentControl.Content as ContentControl, writer);
            }

            if (contentControl.Content is Panel)
            {
                ProcessSavePanel(contentControl.Content as Panel, writer);
            }

            var contentControlTabItem = contentControl.Content as TabControl;
            if (contentControlTabItem != null)
            {
                foreach (var item in contentControlTabItem.Items)
                {
                    ProcessSaveSplitters(item as ContentControl, writer);
                }
            }
        }

        /// <summary>
        /// Writes each SaveGridSplitter that is a direct child of a Grid. It recurses into child
        /// panels, and into ContentControls, including those wrapped in a ContentPresenter.
        /// </summary>
        private void ProcessSavePanel(Panel panel, XmlWriter writer)
        {
            var saveFormPositions = panel.Children.OfType<SaveFormPositionControl>().ToList();
            // If the first SaveFormPositionControl among this panel's children is not the one
            // being saved, the panel and everything below it are left out.
            if (saveFormPositions.Count() > 0 && saveFormPositions[0] != _saveFormPosition)
            {
                return;
            }

            foreach (var item in panel.Children)
            {
                var childPanel = item as Panel;
                if (childPanel != null)
                {
                    ProcessSavePanel(childPanel, writer);
                }

                // A splitter's neighbours are rows or columns of the panel holding it, so
                // splitters are written only when that panel is a Grid.
                var gridTarget = panel as Grid;
                if (gridTarget != null)
                {
                    var gridSplitter = item as SaveGridSplitter;
                    if (gridSplitter != null && gridSplitter.SaveSplitter)
                    {
                        writer.WriteStartElement("splitter");
                        // Load looks records up by this InstId text.
                        writer.WriteElementString("name", gridSplitter.InstId.ToString());
                        int column = Grid.GetColumn(gridSplitter);
                        int row = Grid.GetRow(gridSplitter);
                        // A splitter is treated as resizing rows when it is vertically centred or
                        // set to resize rows. Every other splitter is handled as a column
                        // splitter.
                        if (gridSplitter.VerticalAlignment == VerticalAlignment.Center ||
                            gridSplitter.ResizeDirection == GridResizeDirection.Rows)
                        {
                            RowDefinition before = null;
                            RowDefinition after = null;
                            // The neighbours are the rows directly above and below the splitter's
                            // row. A splitter in row 0 has no row before it and writes 0, which
                            // Load raises to 1.
                            if (row - 1 >= 0)
                            {
                                before = gridTarget.RowDefinitions[row - 1];
                            }

                            if (row + 1 < gridTarget.RowDefinitions.Count)
                            {
                                after = gridTarget.RowDefinitions[row + 1];
                            }

                            // ActualHeight is the rendered height, so the saved pair records the
                            // current split between the two rows.
                            writer.WriteElementString("before", before != null ? before.ActualHeight.ToString() : "0");
                            writer.WriteElementString("after", after != null ? after.ActualHeight.ToString() : "0");
                            writer.WriteEndElement();
                        }
                        else
                        {
                            ColumnDefinition before = null;
                            ColumnDefinition after = null;
                            if (column - 1 >= 0)
                            {
                                before = gridTarget.ColumnDefinitions[column - 1];
                            }

                            if (column + 1 < gridTarget.ColumnDefinitions.Count)
                            {
                                after = gridTarget.ColumnDefinitions[column + 1];
                            }

                            // Same as the row case, using the columns left and right of the
                            // splitter and their rendered widths.
                            writer.WriteElementString("before", before != null ? before.ActualWidth.ToString() : "0");
                            writer.WriteElementString("after", after != null ? after.ActualWidth.ToString() : "0");
                            writer.WriteEndElement();
                        }

                    }
                }

                var realChild = item;
                // Items inside a ContentPresenter are unwrapped so ContentControls within them are
                // searched too. A presenter with null Content stays as it is and is skipped below.
                if (item is ContentPresenter)
                {
                    var contentPresenter = item as ContentPresenter;
                    if (contentPresenter.Content != null)
                    {
                        realChild = contentPresenter.Content;
                    }
                }

                var child = realChild as ContentControl;
                if (child != null)
                {
                    ProcessSaveSplitters(child, writer);
                }
            }
        }

        /// <summary>
        /// The width is stored under the grid's Name. On load, the first record for a name wins, so
        /// grids sharing a name all get the first saved width.
        /// </summary>
        private void SavePropertyGrid(IPropertyGridViewCrutch propertyGrid, XmlWriter writer)
        {
            if (propertyGrid != null)
            {
                writer.WriteStartElement("propertyGrid");
                writer.WriteElementString("name", propertyGrid.Name);
                writer.WriteElementString("FirstColumnWidth", propertyGrid.FirstColumnWidth.ToString());
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the file only if it exists and settings[0] is a SaveFormPositionControl. It then
        /// applies form position, tagged properties and splitter sizes, in that order.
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

                if ((settings == null) || (settings.Count == 0))
                {
                    return;
                }

                var positionControl = settings[0] as SaveFormPositionControl;
                if (positionControl == null)
                {
                    return;
                }

                _saveFormPosition = positionControl;

                var document = new XmlDocument();
                // With a null resolver, loading does not fetch external resources that the file
                // refers to.
                document.XmlResolver = null;
                document.Load(path);
                if (document.DocumentElement == null)
                {
                    return;
                }

                // Load saved position for current form
                if (positionControl.SaveTarget == SaveTargetEnum.Form)
                {
                    LoadForm(positionControl, document);
                }

                LoadUserSettings(document);
                // The catch below swallows every exception silently. A throw in LoadForm or
                // LoadUserSettings leaves the splitters unchanged.
                ProcessSplittersOnContentElement(positionControl.TargetElement, document);
            }
            catch (Exception)
            {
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

            this.LoadUserSettings(_saveFormPosition.TargetElement, document);
        }

        /// <summary>
        /// Uses the same per-type element names and once-per-type rule as the save walk. It sets
        /// each tagged property whose node is present, and properties without a node keep their
        /// current value.
        /// </summary>
        private void LoadUserSettings(System.Windows.FrameworkElement frameworkElement, XmlDocument document)
        {
            if (document.DocumentElement == null)
            {
                return;
            }

            var propsWithAttr = new List<PropertyInfo>();
            foreach (var propertyInfo in frameworkElement.GetType().GetProperties())
            {
                var customAttributes = propertyInfo.GetCustomAttributes(typeof(SaveUserSettingAttribute), true);
                if (customAttributes.Length > 0)
                {
                    propsWithAttr.Add(propertyInfo);
                }
            }

            if ((propsWithAttr.Count > 0) && (!_savedUserSettings.Contains(frameworkElement.GetType())))
            {
                _savedUserSettings.Add(frameworkElement.GetType());
                string format1;
                if (string.IsNullOrEmpty(frameworkElement.Name))
                {
                    format1 = "{0}Settings/{1}";
                }
                else
                {
                    format1 = "{0}" + frameworkElement.Name + "Settings/{1}";
                }

                foreach (var propertyInfo in propsWithAttr)
                {
                    // The XPath is relative to the root, for example MyViewLeftSettings/Zoom for a
                    // property named Zoom.
                    var node = document.DocumentElement.SelectSingleNode(string.Format(format1, frameworkElement.GetType().Name.Replace("`", ""), propertyInfo.Name));
                    if (node != null)
                    {
                        // Unsupported property types get null from GetValFromXmlNode, and that
                        // null is still passed to SetValue.
                        propertyInfo.SetValue(frameworkElement, GetValFromXmlNode(propertyInfo, node), null);
                    }
                }
            }

            var count = VisualTreeHelper.GetChildrenCount(frameworkElement);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(frameworkElement, i) as FrameworkElement;
                if (child != null)
                {
                    LoadUserSettings(child, document);
                }
            }
        }

        /// <summary>
        /// Converts node text for string, enum and a few numeric types. Parsing uses the current
        /// culture, and bad text throws, which aborts the rest of Load. Other primitive types
        /// (bool, char, short and so on) are converted with Convert.ChangeType.
        /// Non-primitive types other than string return null.
        /// </summary>
        object GetValFromXmlNode(PropertyInfo propertyInfo, XmlNode xmlNode)
        {
            if (!propertyInfo.PropertyType.IsPrimitive && !propertyInfo.PropertyType.IsEnum)
            {
                if (propertyInfo.PropertyType == typeof(String))
                {
                    return xmlNode.InnerText;
                }

                return null;
            }

            if (propertyInfo.PropertyType == typeof(String))
            {
                return xmlNode.InnerText;
            }

            if (!propertyInfo.PropertyType.IsValueType)
            {
                //never happend
                return null;
            }

            if (propertyInfo.PropertyType.IsEnum)
            {
                // The ignoreCase flag is true, so member names match regardless of letter case.
                return Enum.Parse(propertyInfo.PropertyType, xmlNode.InnerText, true);
            }

            if (propertyInfo.PropertyType == typeof(double))
            {
                return Double.Parse(xmlNode.InnerText);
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

            return Convert.ChangeType(xmlNode.InnerText, propertyInfo.PropertyType);
        }

        private void LoadForm(SaveFormPositionControl saveFormControl, XmlDocument document)
        {
            if (document.DocumentElement != null)
            {
                XmlNode positionNode = document.DocumentElement.SelectSingleNode("position/state");

                string state = "";
                if (positionNode != null)
                {
                    state = positionNode.InnerText.Trim();
                }

                // -1 marks a value that is absent. Any negative value, saved or absent, is not
                // applied, so a window saved at a negative left or top keeps its current place.
                double top = -1;
                double left = -1;
                double width = -1;
                double height = -1;

                positionNode = document.DocumentElement.SelectSingleNode("position/top");
                if (positionNode != null)
                {
                    // Bad number text throws here and ends the whole Load.
                    top = double.Parse(positionNode.InnerText.Trim());
                }

                positionNode = document.DocumentElement.SelectSingleNode("position/left");
                if (positionNode != null)
                {
                    left = double.Parse(positionNode.InnerText.Trim());
                }

                positionNode = document.DocumentElement.SelectSingleNode("position/width");
                if (positionNode != null)
                {
                    width = double.Parse(positionNode.InnerText.Trim());
                }

                positionNode = document.DocumentElement.SelectSingleNode("position/height");
                if (positionNode != null)
                {
                    height = double.Parse(positionNode.InnerText.Trim());
                }

                // Only Maximized is restored. A saved Normal or Minimized leaves WindowState as it
                // is.
                if (state == "Maximized")
                {
                    saveFormControl.ParentWindow.WindowState = WindowState.Maximized;
                }

                Rect desktopWorkingArea = System.Windows.SystemParameters.WorkArea;

                // Size is capped to the work area. A saved width of 2500 on a work area 1920 wide
                // becomes 1920, and left and top are not adjusted.
                if (height > desktopWorkingArea.Height) height = desktopWorkingArea.Height;
                if (width > desktopWorkingArea.Width) width = desktopWorkingArea.Width;

                if (left >= 0) saveFormControl.ParentWindow.Left = left;
                if (top >= 0) saveFormControl.ParentWindow.Top = top;
                if (width >= 0) saveFormControl.ParentWindow.Width = width;
                if (height >= 0) saveFormControl.ParentWindow.Height = height;
            }
        }

        /// <summary>
        /// Builds lookup tables from the document, then applies them to a TabControl's items or to
        /// a Panel's grids, recursing into child ContentControls. Each recursive call parses the
        /// splitter records again.
        /// </summary>
        public void ProcessSplittersOnContentElement(ContentControl contentControl, XmlDocument document)
        {
            if (contentControl == null)
            {
                return;
            }

            // Splitter records keyed by InstId text map to a [before, after] pair, and property
            // grid widths are keyed by grid name.
            var forLoad = new Dictionary<string, double[]>();
            var propForLoad = new Dictionary<string, double>();

            if ((document.DocumentElement != null) && (document.DocumentElement.SelectNodes("splitters/splitter") != null))
            {
                foreach (XmlNode xmlNode in document.DocumentElement.SelectNodes("splitters/splitter"))
                {
                    XmlNode node = xmlNode.SelectSingleNode("name");
                    string name = "";
                    if (node != null)
                    {
                        name = node.InnerText.Trim();
                    }

                    string before = "";
                    string after = "";
                    node = xmlNode.SelectSingleNode("before");
                    if (node != null)
                    {
                        before = node.InnerText.Trim();
                        // Either separator is accepted. For example, "250.5" becomes "250,5" and
                        // is parsed with ',' as the decimal separator.
                        before = before.Replace('.', ',');
                    }

                    node = xmlNode.SelectSingleNode("after");
                    if (node != null)
                    {
                        after = node.InnerText.Trim();
                        after = after.Replace('.', ',');
                    }

                    var format = new System.Globalization.NumberFormatInfo();
                    format.NumberDecimalSeparator = ",";
                    // Empty text, from a missing before or after node, makes Parse throw and ends
                    // Load.
                    double bef = double.Parse(before, format);
                    // Values under 1 become 1, including the 0 saved for a missing neighbour, so
                    // no star length is zero.
                    if (bef < 1)
                    {
                        bef = 1;
                    }

                    double aft = double.Parse(after, format);
                    if (aft < 1)
                    {
                        aft = 1;
                    }

                    // Add throws on a repeated name, which also ends Load.
                    forLoad.Add(name, new[] { bef, aft });
                }

                XmlNodeList propList = document.DocumentElement.SelectNodes("splitters/propertyGrid");
                foreach (XmlNode xmlNode in propList)
                {
                    XmlNode node = xmlNode.SelectSingleNode("name");
                    if (node != null)
                    {
                        string name = node.InnerText.Trim();

                        // The first record for a name wins, and later duplicates are ignored.
                        if (!propForLoad.ContainsKey(name))
                        {
                            XmlNode ffcWidthNode = xmlNode.SelectSingleNode("FirstColumnWidth");
                            if (ffcWidthNode != null)
                            {
                                // This value is parsed with the current culture, unlike the
                                // splitter values above.
                                propForLoad.Add(name, double.Parse(ffcWidthNode.InnerText.Trim()));
                            }
                        }
                    }
                }
            }

            var contentControlTabItem = contentControl.Content as TabControl;
            if (contentControlTabItem != null)
            {
                foreach (var item in contentControlTabItem.Items)
                {
                    // A tab item that is not a ContentControl, for example a plain data item, is skipped.
                    ProcessLoadElement(null, (item as ContentControl)?.Content, forLoad, propForLoad);
                }
            }

            var panel = contentControl.Content as Panel;
            if (panel == null)
            {
                return;
            }

            // The panel itself, when it is a Grid, and each direct Grid child are handled by
            // ProcessPanelLoad. ContentControl children come back through this method.
            if (panel is Grid)
            {
                ProcessPanelLoad(panel as Grid, forLoad, propForLoad);
            }

            foreach (var child in panel.Children)
            {
                if (child is Grid)
                {
                    ProcessPanelLoad(child as Grid, forLoad, propForLoad);
                }

                if (child is ContentControl)
                {
                    var cc = child as ContentControl;
                    ProcessSplittersOnContentElement(cc, document);
                }
            }
        }

        /// <summary>
        /// Skips panels owned by a different SaveFormPositionControl, the same rule as
        /// ProcessSavePanel. It then gives each child to ProcessLoadElement, with this panel as its
        /// parent.
        /// </summary>
        private void ProcessPanelLoad(Panel panel, Dictionary<string, double[]> splitters, Dictionary<string, double> propertySplitters)
        {
            var saveFormPositions = panel.Children.OfType<SaveFormPositionControl>().ToList();
            if (saveFormPositions.Count() > 0 && saveFormPositions[0] != _saveFormPosition)
            {
                return;
            }

            foreach (var item in panel.Children)
            {
                var realChildTarget = item;
                var contentPresenter = item as ContentPresenter;
                if (contentPresenter != null)
                {
                    // Unlike the save walk, a presenter with null Content passes null on, and
                    // ProcessLoadElement ignores it.
                    realChildTarget = contentPresenter.Content;
                }

                ProcessLoadElement(panel, realChildTarget, splitters, propertySplitters);
            }
        }

        /// <summary>
        /// panel is the Panel directly holding realChild, or null when there is none. Splitter
        /// sizes are applied only when it is a Grid.
        /// </summary>
        private void ProcessLoadElement(Panel panel, object realChild, Dictionary<string, double[]> splitters, Dictionary<string, double> propertySplitters)
        {
            if (realChild is ContentControl)
            {
                ProcessLoadElement(null, (realChild as ContentControl).Content, splitters, propertySplitters);
            }

            if (realChild is IPropertyGridViewCrutch)
            {
                var extProp = realChild as IPropertyGridViewCrutch;
                if (propertySplitters.TryGetValue(extProp.Name, out double val))
                {
                    extProp.FirstColumnWidth = val;
                }
            }

            var childPanel = realChild as Panel;
            if (childPanel != null)
            {
                ProcessPanelLoad(childPanel, splitters, propertySplitters);
            }

            var gridTarget = panel as Grid;
            if (gridTarget == null)
            {
                return;
            }

            var gridSplitter = realChild as SaveGridSplitter;
            // Only splitters with a saved record are changed, and the others keep their current
            // definitions.
            if (gridSplitter != null && gridSplitter.SaveSplitter && splitters.ContainsKey(gridSplitter.InstId.ToString()))
            {
                int column = Grid.GetColumn(gridSplitter);
                int row = Grid.GetRow(gridSplitter);
                if (gridSplitter.VerticalAlignment == VerticalAlignment.Center || gridSplitter.ResizeDirection == GridResizeDirection.Rows)
                {
                    if (row - 1 >= 0)
                    {
                        // Sizes become star lengths. A saved 300 and 100 give 300* and 100*, so
                        // the two rows share space 3:1 at any window size.
                        gridTarget.RowDefinitions[row - 1].Height = new GridLength(splitters[gridSplitter.InstId.ToString()][0], GridUnitType.Star);
                    }

                    if (row + 1 < gridTarget.RowDefinitions.Count)
                    {
                        gridTarget.RowDefinitions[row + 1].Height = new GridLength(splitters[gridSplitter.InstId.ToString()][1], GridUnitType.Star);
                    }
                }
                else
                {
                    if (column - 1 >= 0)
                    {
                        gridTarget.ColumnDefinitions[column - 1].Width = new GridLength(splitters[gridSplitter.InstId.ToString()][0], GridUnitType.Star);
                    }

                    if (column + 1 < gridTarget.ColumnDefinitions.Count)
                    {
                        gridTarget.ColumnDefinitions[column + 1].Width = new GridLength(splitters[gridSplitter.InstId.ToString()][1], GridUnitType.Star);
                    }
                }
            }


            var child = realChild as ContentControl;
            // A ContentControl holding a Panel has that panel processed here as well.
            if (child != null && child.Content is Panel)
            {
                ProcessPanelLoad(child.Content as Panel, splitters, propertySplitters);
            }
        }
    }
}
