/*
 * Abstract base for command bars built from a BarAttribute: the constructor takes the caption and
 * index from the attribute, and derived classes decide how controls are made. Parent and child
 * bars are resolved lazily through the studio's global bar collection and then cached. Create
 * builds child bars first and then the bar's own controls, and Execute raises the shared Click
 * event before asking the studio to run the bar's command. Most other properties just store
 * values, and the layout properties return an empty point and size.
 */
using System;
using System.Collections.Generic;

using Galmeria.Studio.Core;
using System.Windows.Forms;
using Galmeria.Studio.Attributes;
using static GalvaRio.Utils;
using System.Drawing;
using Galmeria.Studio.Reflection;

namespace Galmeria.Studio.UI.Bars
{
    abstract class BarAdapter : ICommandBar
    {
        #region Fields

        /// <summary>
        /// Source of name, parent name, caption and index; Name and Parent wrap it in a new BarItem
        /// each time they need it.
        /// </summary>
        private BarAttribute _Attribute;

        private ICommandBar _Parent;

        /// <summary>
        /// Filled on the first read of Childs and not rebuilt afterwards, so bars registered after
        /// that read are not included.
        /// </summary>
        private BarList _Childs;

        /// <summary>
        ///Список элементов на панели
        /// </summary>
        protected ControlList _Controls;

        private string _Caption;

        private int _Index;

        /// <summary>
        /// Visible and Enabled start false and only store values; this base touches no UI control
        /// when they change.
        /// </summary>
        private bool _Visible;

        private bool _Enabled;

        private ICommand _Command;

        private Image _Icon;

        private object _Control;
        #endregion

        #region Construct and Initialize

        /// <summary>
        /// The caption comes through a BarItem and the index directly from the attribute. The
        /// control list starts empty and is filled by ControlAdapter constructors, which add
        /// themselves to their parent's list.
        /// </summary>
        public BarAdapter(BarAttribute attribute)
        {
            BarItem item = new BarItem(attribute);
            _Attribute = attribute;
            _Caption = item.Caption;
            _Index = attribute.Index;
            _Controls = new ControlList();
        }

        #endregion


        #region Abstract
        /// <summary>
        /// Derived bars return an adapter for the given name and command; in the tool band version
        /// the adapter's constructor registers it in this bar's list.
        /// </summary>
        public abstract ICommandControl CreateControl(string name, ICommand command);

        public virtual void ShowContextMenu()
        {
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Only drops the adapter from the list; a UI object it already created stays wherever it
        /// was added.
        /// </summary>
        public virtual void RemoveControl(ICommandControl control)
        {
            _Controls.Remove(control);

        }
        #endregion

        #region Внутренние методы и свойства

        protected BarAttribute Attribute
        {
            get { return _Attribute; }
        }



        #endregion

        #region IControl Members
        public virtual Point Location
        {
            get
            {
                return new Point();
            }
            set
            {
            }
        }

        public virtual Size Size
        {
            get
            {
                return new Size();
            }
            set
            {
            }
        }
        #endregion

        #region ICommandControl Members

        /// <summary>
        /// Recomputed from the attribute on every read; the setter discards the value, so the name
        /// cannot change at run time.
        /// </summary>
        public virtual string Name
        {
            get
            {
                BarItem item = new BarItem(_Attribute);
                return item.Name;
            }
            set
            {
                
            }
        }

        /// <summary>
        /// Looks up the bar named as parent by the attribute and caches it; a null result is not
        /// cached, so the lookup repeats on later reads until it finds a bar.
        /// </summary>
        public virtual ICommandBar Parent
        {
            get 
            {
                if (_Parent == null)
                {
                    BarItem item = new BarItem(_Attribute);
                    _Parent = Core.Studio.Instance.Bars[item.Parent];
                }
                return _Parent;
            }
        }

        /// <summary>
        /// Scans every registered bar and keeps those whose Parent is this adapter by reference;
        /// because each Parent resolves lazily, the scan can trigger parent lookups on the other
        /// bars.
        /// </summary>
        public virtual IBars Childs
        {
            get
            {
                if (_Childs == null)
                {
                    _Childs = new BarList();
                    foreach (ICommandBar item in Core.Studio.Instance.Bars)
                    {
                        if(item.Parent == this)
                        {
                            _Childs.Add(item);
                        }
                    }
                }
                return _Childs;
            }
        }

        public virtual IControls Controls
        {
            get { return _Controls; }
        }

        public virtual object Control
        {
            get { return _Control; }
            set { _Control = value; }
        }

        public virtual string Text
        {
            get
            {
                return _Caption;
            }
            set
             {
                _Caption = value;
            }
        }

        public virtual int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public virtual bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
            }
        }

        public virtual bool Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
            }
        }

        public virtual ICommand Command
        {
            get { return _Command; }
            set { _Command = value; }
        }

        public virtual Image Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }


        /// <summary>
        /// Click subscribers are notified before the studio runs Command.
        /// </summary>
        public virtual void Execute()
        {
            Core.Studio.Instance.Events.controlEvents.RaiseClick(this, new EventArgs());
            Core.Studio.Instance.ExecuteCommand(Command);
        }

        /// <summary>
        /// Child bars are created before this bar's own controls. ToolBandAdapter overrides this
        /// method without calling it.
        /// </summary>
        public virtual void Create()
        {
            foreach (ICommandBar item in Childs)
            {
                item.Create();
            }

            foreach (ICommandControl control in Controls)
            {
                control.Create();
            }
        }

        #endregion


        #region IControl Members

        public virtual void Show()
        {
        }

        public virtual void Hide()
        {
        }

        #endregion
    }
}
