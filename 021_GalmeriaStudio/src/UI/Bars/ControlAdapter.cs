/*
 * Abstract base for a single command control on a bar, such as a menu item. The constructor
 * registers the adapter in its parent bar's control list, so creating one is enough to attach it;
 * derived classes build the UI object in Create and define Visible and Enabled. Execute links
 * control-aware commands back to this adapter, raises the shared Click event and hands the command
 * to the studio, logging any exception rather than letting it escape.
 */
using System;

using Galmeria.Studio.Core;
using System.Windows.Forms;
using System.Drawing;
using Galmeria.Reflection;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.UI.Bars
{
    abstract class ControlAdapter : ICommandControl
    {
        #region Private Members

        private ICommandBar _Parent;

        private ICommand _Command;

        private string _Name;

        private string _Caption;

        private int _Index;

        private Image _Icon;

        private object _Control;
        #endregion

        #region Construct and Initialize

        /// <summary>
        /// Adds itself to the parent's ControlList after storing parent, command and name; caption,
        /// index and icon stay unset until assigned, and the UI object exists only after Create.
        /// </summary>
        internal ControlAdapter(
            ICommandBar parent,
            string name,
            ICommand command
            )
        {
            _Parent = parent;
            _Command = command;
            _Name = name;
            (parent.Controls as ControlList).Add(this);
        }



        public abstract void Create();

        #endregion




        #region IControl Members

        public abstract bool Visible
        {
            get;
            set;
        }

        public abstract bool Enabled
        {
            get;
            set;
        }
        /// <summary>
        /// Layout is not tracked: the getters return an empty point and size, and the setters
        /// discard the value.
        /// </summary>
        public Point Location
        {
            get
            {
                return new Point();
            }
            set
            {
            }
        }

        public Size Size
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

        public virtual ICommandBar Parent
        {
            get
            {
                return _Parent;
            }
        }

        public virtual ICommand Command
        {
            get
            {
                return _Command;
            }
            set
            {
                _Command = value;
            }
        }

        public virtual object Control
        {
            get { return _Control; }
            set { _Control = value; }
        }

        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public  virtual string Text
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

        public   virtual int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        public  virtual Image Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// With a null command the click does nothing, not even Click. An IControlCommand gets this
        /// adapter as its Control before it runs, which lets it reach the invoking control. Any
        /// exception from Click handlers or the command goes to ExceptionLogger and is swallowed,
        /// so the UI event that called Execute is not broken.
        /// </summary>
        public virtual void Execute()
        {
            
            try
            {

                if (Command == null)
                {
                    return;
                }
                if (Command is IControlCommand)
                {
                    (Command as IControlCommand).Control = this;
                }
                Core.Studio.Instance.Events.controlEvents.RaiseClick(this,new EventArgs());
                Core.Studio.Instance.ExecuteCommand(Command);
            }
            catch (Exception e_)
            {
                ExceptionLogger.Log(e_);
            }
        }

        public virtual void Show()
        {
        }

        public virtual void Hide()
        {
        }
        #endregion

    }
}
