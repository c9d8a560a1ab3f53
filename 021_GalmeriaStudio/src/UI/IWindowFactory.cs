/*
 * Declares how bars and command controls are made from their attribute descriptions, with one
 * overload that also binds a command.
 */
using Galmeria.Studio.Attributes;
using Galmeria.Studio.UI.Bars;
using Galmeria.Studio.Core;


namespace Galmeria.Studio.UI
{
    interface IWindowFactory
    {
        ICommandBar CreateBar(BarAttribute ba);
      
        ICommandControl CreateControl(ControlAttribute ca);
   
        ICommandControl CreateControl(ControlAttribute ca, Core.ICommand command);
    }
}
