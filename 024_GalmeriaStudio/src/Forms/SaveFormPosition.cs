/*
 * Persists a form's screen bounds and the layout of its splitters and split containers to a
 * per-user XML file, and restores them when the form loads. Assigning OwnerForm wires the form's
 * Load to reading the file, Closing to writing it, and Disposed to clearing OwnerForm, which
 * unsubscribes everything. Controls are found by recursing through the form's children and are
 * keyed by the chain of their Name values, so a saved entry only matches a control at the same
 * named path. Each save also records the selected item path of every TreeControl. Both directions
 * swallow all exceptions, so a missing or unreadable file leaves the form at its designer bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.IO;

using Galmeria.Studio.Core;

namespace Galmeria.Studio.Forms
{
    /// <summary>
    /// Является сохранителем размещения формы на рабочем столе.
    /// </summary>
    public partial class SaveFormPosition : Component
    {
        #region Поля
        /// <summary>
        /// The delegates are stored once so the same instances can be removed from the form when
        /// OwnerForm changes.
        /// </summary>
        EventHandler loadEventHandler;
        EventHandler shownEventHandler;
        CancelEventHandler cancelEventHandler;
        EventHandler disposedEventHandler;
        Form ownerForm;
        #endregion Поля

        #region Конструкторы
        public SaveFormPosition()
        {
            InitializeComponent();
            loadEventHandler = OwnerFormLoad;
            cancelEventHandler = OwnerFormClosing;
            disposedEventHandler = OwnerFormDisposed;
        }

        public SaveFormPosition(IContainer container)
        {
            // Being in the container means this component is disposed when the container is
            // disposed.
            container.Add(this);

            InitializeComponent();
            loadEventHandler = OwnerFormLoad;
            shownEventHandler = OwnerFormShown;
            cancelEventHandler = OwnerFormClosing;
            disposedEventHandler = OwnerFormDisposed;
        }
        #endregion Конструкторы

        private string ConfigPath
        {
            // OwnerForm must be set. A form named MainForm maps to SaveWindowPosition.MainForm.xml
            // in the local user settings directory, so forms sharing a Name share one file.
            get { return Path.Combine(Directories.directories.LocalUserSettings, "SaveWindowPosition." + ownerForm.Name + ".xml"); }
        }

        public Form OwnerForm
        {
            get { return ownerForm; }
            set
            {
                // Handlers come off the old form before the new one is attached, so reassigning
                // never leaves two forms driving this component.
                if (ownerForm != null)
                {
                    ownerForm.Load -= loadEventHandler;
                    ownerForm.Shown -= shownEventHandler;
                    ownerForm.Closing -= cancelEventHandler;
                    ownerForm.Disposed -= disposedEventHandler;
                }

                ownerForm = value;

                if (ownerForm != null)
                {
                    ownerForm.Load += loadEventHandler;
                    ownerForm.Shown += shownEventHandler;
                    ownerForm.Closing += cancelEventHandler;
                    ownerForm.Disposed += disposedEventHandler;
                }
            }
        }

        void OwnerFormShown(object sender, EventArgs e)
        {
        }

        void OwnerFormLoad(object sender, EventArgs e)
        {
            LoadPosition();
        }

        void OwnerFormClosing(object sender, CancelEventArgs e)
        {
            SavePosition();
        }

        void OwnerFormDisposed(object sender, EventArgs e)
        {
            // Going through the property detaches all handlers from the disposed form.
            OwnerForm = null;
        }

        void SavePosition()
        {
            try
            {
                /* Создаем xml-документ */
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                // XmlWriter.Create replaces any existing file at ConfigPath.
                using (XmlWriter writer = XmlWriter.Create(ConfigPath, settings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("position");
                    // Edges rather than size are stored; LoadPosition turns bottom and right back
                    // into height and width.
                    writer.WriteElementString("top", ownerForm.Top.ToString());
                    writer.WriteElementString("left", ownerForm.Left.ToString());
                    writer.WriteElementString("bottom", ownerForm.Bottom.ToString());
                    writer.WriteElementString("right", ownerForm.Right.ToString());
                    writer.WriteStartElement("splitters");
                    // Names are full control paths from GetControls, for example
                    // MainForm\panel1\splitter1.
                    foreach (var v in GetControls<Splitter>())
                    {
                        writer.WriteStartElement("splitter");
                        writer.WriteElementString("name", v.Key);
                        writer.WriteElementString("position", v.Value.SplitPosition.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteStartElement("split-containers");
                    foreach (var v in GetControls<SplitContainer>())
                    {
                        writer.WriteStartElement("split-container");
                        writer.WriteElementString("name", v.Key);
                        writer.WriteElementString("position", v.Value.SplitterDistance.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteStartElement("treeControls");
                    foreach (var v in GetControls<TreeControl>())
                    {
                        writer.WriteStartElement("treeControl");
                        writer.WriteElementString("name", v.Key);
                        writer.WriteElementString("selectedItem", v.Value.SelectedItemPath);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception)
            {
            }
        }

        void LoadPosition()
        {
            try
            {
                /* Если файла нет, то ничего загружать не нужно */
                if (!File.Exists(ConfigPath))
                {
                    return;
                }

                /* Загружаем положение формы */
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, any DTD or external entities the file references are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(ConfigPath);
                if (xmlDoc.DocumentElement == null)
                {
                    return;
                }
                // A missing element makes SelectSingleNode return null. The resulting exception,
                // like text that int.Parse rejects, ends the load in the outer catch before
                // SetBounds runs.
                int t = int.Parse(xmlDoc.DocumentElement.SelectSingleNode("top").InnerText.Trim());
                int left = int.Parse(xmlDoc.DocumentElement.SelectSingleNode("left").InnerText.Trim());
                int b = int.Parse(xmlDoc.DocumentElement.SelectSingleNode("bottom").InnerText.Trim());
                int r = int.Parse(xmlDoc.DocumentElement.SelectSingleNode("right").InnerText.Trim());

                /*При некоторых действиях могут быть установлены отрицательные значения */
                if (t < -1)
                {
                    // An edge beyond -1 is moved to -1 and the opposite edge moves with it,
                    // keeping the size: top -5, bottom 500 becomes top -1, bottom 504, height
                    // still 505.
                    b -= t + 1;
                    t = -1;
                }
                if (left < -1)
                {
                    r -= left + 1;
                    left = -1;
                }

                /* Корректируем координаты при использовании мультимонитора */
                Rectangle screen = SystemInformation.VirtualScreen;
                // Bounds taller or wider than the whole virtual screen are trimmed to it, keeping
                // top and left.
                if (b - t > screen.Height)
                {
                    b = t + screen.Height;
                }
                if (r - left > screen.Width)
                {
                    r = left + screen.Width;
                }
                int width = r - left;
                int height = b - t;
                // A window overflowing the bottom or right is moved back in by its size. With
                // screen bottom 1080, top 300 and height 1000, top becomes 80.
                if (b > screen.Bottom)
                {
                    t = screen.Bottom - height;
                }
                if (r > screen.Right)
                {
                    left = screen.Right - width;
                }

                // Uses the corrected left and top together with the width and height computed
                // before the shift.
                ownerForm.SetBounds(left, t, width, height);

                /* Загружаем положение разделителей */
                var splitters = GetControls<Splitter>();
                foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("splitters/splitter"))
                {
                    string name = node.SelectSingleNode("name").InnerText.Trim();
                    Splitter s;
                    // Saved names with no matching control are skipped.
                    if (splitters.TryGetValue(name, out s))
                    {
                        int sp = int.Parse(node.SelectSingleNode("position").InnerText.Trim());
                        s.SplitPosition = sp;
                    }
                }
                var splitContainers = GetControls<SplitContainer>();
                foreach (var sp in splitContainers)
                {
                    // Split containers stay fixed while distances are assigned and are released
                    // afterwards. The inner try lets the release loop run even when one assignment
                    // throws, for example on a distance outside the container's allowed range.
                    sp.Value.IsSplitterFixed = true;
                }
                try
                {
                    foreach (XmlNode node in xmlDoc.DocumentElement.SelectNodes("split-containers/split-container"))
                    {
                        string name = node.SelectSingleNode("name").InnerText.Trim();
                        SplitContainer s;
                        if (splitContainers.TryGetValue(name, out s))
                        {
                            int sp = int.Parse(node.SelectSingleNode("position").InnerText.Trim());
                            s.SplitterDistance = sp;
                        }
                    }
                }
                catch (Exception)
                {
                }
                foreach (var sp in splitContainers)
                {
                    sp.Value.IsSplitterFixed = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private Dictionary<string, T> GetControls<T>()
            where T : Control
        {
            Dictionary<string, T> splitters = new Dictionary<string, T>();
            // The starting path is the form's Name followed by a backslash.
            GetControls<T>(ownerForm, splitters, String.Format(@"{0}\", ownerForm.Name));
            return splitters;
        }

        private static void GetControls<T>(Control control, Dictionary<string, T> splitters, string path)
            where T : Control
        {
            foreach (Control c in control.Controls)
            {
                // Matches are recorded and still searched, so nested controls of the same type are
                // found too.
                var s = c as T;
                if (s != null)
                {
                    // Dictionary.Add throws on a repeated key, so two matching controls with the
                    // same Name at the same path end the enclosing save or load in its catch.
                    splitters.Add(String.Format("{0}{1}", path, s.Name), s);
                }
                // Each level appends the child's Name and a backslash, even for unnamed children
                // whose segment is then empty.
                GetControls<T>(c, splitters, String.Format("{0}{1}\\", path, c.Name));
            }
        }
    }
}
