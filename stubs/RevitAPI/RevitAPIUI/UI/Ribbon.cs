// Stand-in for Autodesk Revit's RevitAPIUI.dll (Revit cannot run here): the external application contract and the ribbon.
// Only the members the Revit line calls. The ribbon is kept in memory; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);

        Result OnShutdown(UIControlledApplication application);
    }

    public class UIControlledApplication
    {
        private readonly List<RibbonPanel> _panels = new List<RibbonPanel>();

        /// <summary>Stand-in: what Revit hands an add-in at start-up.</summary>
        public UIControlledApplication(ApplicationServices.Application application)
        {
            ActiveAddInId = application.ActiveAddInId;
            ControlledApplication = new ApplicationServices.ControlledApplication(application);
        }

        public AddInId ActiveAddInId { get; }
        public ApplicationServices.ControlledApplication ControlledApplication { get; }

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            if (_panels.Any(p => p.Name == panelName))
            {
                throw new Exceptions.ArgumentException("A panel named " + panelName + " already exists.");
            }
            var panel = new RibbonPanel(panelName);
            _panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() => _panels.ToList();
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> _items = new List<RibbonItem>();

        internal RibbonPanel(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            // Any item data other than PushButtonData fails this cast with an
            // InvalidCastException. Revit's AddItem, by contrast, also builds pulldown buttons,
            // split buttons and other item kinds from their own data classes.
            var pushButtonData = (PushButtonData)itemData;
            var button = new PushButton(pushButtonData);
            _items.Add(button);
            return button;
        }

        public IList<RibbonItem> GetItems() => _items.ToList();
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
    }

    public abstract class ButtonData : RibbonItemData
    {
        protected ButtonData(string name, string text) : base(name)
        {
            Text = text;
        }

        public string Text { get; set; }

        internal ContextualHelp ContextualHelp { get; private set; }

        public void SetContextualHelp(ContextualHelp contextualHelp) => ContextualHelp = contextualHelp;
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public abstract class RibbonItem
    {
        protected RibbonItem(RibbonItemData data)
        {
            Name = data.Name;
            ToolTip = data.ToolTip;
        }

        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
    }

    public class PushButton : RibbonItem
    {
        private ContextualHelp _contextualHelp;

        internal PushButton(PushButtonData data) : base(data)
        {
            ItemText = data.Text;
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
            AvailabilityClassName = data.AvailabilityClassName;
            _contextualHelp = data.ContextualHelp;
        }

        public string AssemblyName { get; }
        public string ClassName { get; }
        public string AvailabilityClassName { get; set; }

        public ContextualHelp GetContextualHelp() => _contextualHelp;
    }

    public enum ContextualHelpType
    {
        None,
        Url,
        ChmFile,
        Context,
        ContextId
    }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath)
        {
            HelpType = helpType;
            HelpPath = helpPath;
        }

        public ContextualHelpType HelpType { get; }
        public string HelpPath { get; }
    }
}
