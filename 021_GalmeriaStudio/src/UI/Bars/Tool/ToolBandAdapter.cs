/*
 * Bar shown as a WinForms ToolStrip: CreateControl makes ToolButtonAdapter controls registered on
 * this bar, and Create adds a new ToolStrip to the parent bar's control and then creates this
 * bar's controls in ascending Index order.
 */
using System;
using System.Collections.Generic;

using Galmeria.Studio.Core;
using System.Windows.Forms;

namespace Galmeria.Studio.UI.Bars.Tool
{
    class ToolBandAdapter : BarAdapter
    {
        /// <summary>
        /// Excluded from serialization; it is a typed reference to the same ToolStrip stored in the
        /// base Control property.
        /// </summary>
        [NonSerialized()]
        private ToolStrip _Control;


        #region Construct and Initialize

        public ToolBandAdapter(Attributes.BarAttribute cba)
            : base(cba)
        {
        }
        #endregion

        #region Public Methods

        public override ICommandControl CreateControl(string name, ICommand command)
        {
            ToolButtonAdapter control = new ToolButtonAdapter(
                this, name, command);
            return control;
        }
        #endregion

        public override void Create()
        {
            // The parent bar must already be created and hold a WinForms Control, because the new
            // strip goes into its Controls collection.
            System.Windows.Forms.Control toolBarParent = Parent.Control as System.Windows.Forms.Control;
            _Control = new ToolStrip();
            _Control.Name = Name;
            
            Control = _Control;
            toolBarParent.Controls.Add(_Control);

            // A copy is sorted, so the bar's own control list keeps insertion order; controls with
            // equal Index have no guaranteed order.
            List<ICommandControl> list = new List<ICommandControl>();
            foreach (ICommandControl item in Controls)
            {
                list.Add(item);
            }

            list.Sort(delegate(ICommandControl c1, ICommandControl c2)
            {
                if (c1.Index < c2.Index)
                {
                    return -1;
                }
                if (c1.Index > c2.Index)
                {
                    return 1;
                }
                return 0;


            });

            // Controls are created in sorted order, so lower Index values are added to the strip
            // first.
            foreach (ICommandControl control in list)
            {
                control.Create();
            }

        }

    }

	
}
