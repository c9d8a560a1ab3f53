/*
 * Builds command bars and their controls from attribute descriptions. CreateBar picks the kind of
 * bar by name prefix, registers the bar, sets its icon and binds a command made from the
 * attribute's command type. CreateControl finds the parent bar already known to the studio and
 * asks that bar to create the control, so a parent bar must exist before its controls are made.
 */
using System;
using System.Windows.Forms;
using Galmeria.Studio.Core;
using Galmeria.Studio.Attributes;

namespace Galmeria.Studio.UI
{
    using Studio = Galmeria.Studio.Core.Studio;

    #region Class WindowFactory

    class WindowFactory : IWindowFactory
    {
        #region IWindowFactory

        //
        // Создает панель команд
        //
        public ICommandBar CreateBar(BarAttribute ba)
        {
            Reflection.BarItem bar = new Reflection.BarItem(ba);

            ICommandBar barControl = null;

            // For example, a name MainMenuFile gives a menu bar, ToolBarEdit gives a tool band,
            // and any other name gives a dock bar.
            if (bar.Name.StartsWith("MainMenu"))
            {
                barControl = new Bars.Menu.MenuBarAdapter(ba);
            }
            else if (bar.Name.StartsWith("ToolBar"))
            {
                barControl = new Bars.Tool.ToolBandAdapter(ba);
            }
            else
            {
                barControl = new Bars.Dock.DockBarAdapter(ba);
            }

            if (barControl != null)
            {
                UIExtension.Bars.Add(barControl);
                SetupIcon(barControl, ba);

                Type commandType = ba.CommandType;

                ICommand command = null;

                if (commandType != null)
                {
                    // Activator needs a public parameterless constructor; an instance that is not
                    // an ICommand leaves the bar without a command.
                    command = Activator.CreateInstance(ba.CommandType) as ICommand;

                    if (command != null)
                    {
                        barControl.Command = command;
                    }
                }
            }

            return barControl;
        }

        public ICommandControl CreateControl(ControlAttribute ca)
        {
            Reflection.ControlItem ci = new Reflection.ControlItem(ca);
            ICommandControl commandControl = null;
            // If no parent bar is found, no control is made and null is returned.
            ICommandBar temp = Studio.Instance.Bars[ci.Parent];

            if (temp != null)
            {
                Type commandType = ci.CommandType;

                ICommand command = null;

                // With no command type, the control is created with a null command.
                if (commandType != null)
                    command = Activator.CreateInstance(ci.CommandType) as ICommand;

                commandControl = temp.CreateControl(ci.Name, command);
                commandControl.Text = Galmeria.Reflection.ResourceExtractor.ExtractString(ci.Caption);
                commandControl.Index = ci.Index;
                SetupIcon(commandControl, ca);
            }
            return commandControl;
        }

        /// <summary>
        /// Uses the caller's command and, unlike the other overload, sets neither the caption nor
        /// the index.
        /// </summary>
        public ICommandControl CreateControl(ControlAttribute ca,
            ICommand command)
        {
            ICommandControl commandControl = null;
            Reflection.ControlItem ci = new Reflection.ControlItem(ca);
            ICommandBar temp = Studio.Instance.Bars[ci.Parent];

            if (temp != null)
            {
                commandControl = temp.CreateControl(ci.Name, command);
                SetupIcon(commandControl, ca);
            }
            return commandControl;
        }

        private void SetupIcon(ICommandControl control, ControlAttribute attr)
        {
            // Any failure while loading the image is logged and swallowed, so the control is kept
            // without an icon.
            try
            {
                if (attr.Image != null)
                {
                    control.Icon = ImageCache.GetImage(attr.Image);
                }
            }
            catch (Exception e)
            {
                Utils.ExceptionLogger.Log(e);
            }
        }

        #endregion
    }

    #endregion
}
