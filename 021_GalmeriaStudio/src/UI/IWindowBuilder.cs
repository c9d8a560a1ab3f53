/*
 * Declares how the studio's main window is built: one step builds the form returned by MainForm,
 * and the others build the menu, toolbar, status area and browser.
 */
using System.Windows.Forms;

using Galmeria.Studio.Attributes;
using Galmeria.Studio.UI.Bars;
using Galmeria.Studio.Core;
using Galmeria.Studio.UI.Bars.Menu;
using Galmeria.Studio.Commands;

namespace Galmeria.Studio.UI
{
    interface IWindowBuilder
    {
        IMainForm MainForm { get; }

        void BuildMainForm();
      
        void BuildMainMenu();
        
        void BuildToolBar();
    
        void BuildStatus();
  
        void BuildBrowser();
    }
}
