using System.ComponentModel;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms
{
    partial class SaveFormPosition
    {
        private IContainer components;

        #region Методы

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        private void InitializeComponent()
        {
            components = new Container();
        }
        
        #endregion Методы
    }
}
