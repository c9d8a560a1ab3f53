/*
 * Removes child controls and detaches forms while a hidden, throwaway button is the form's active
 * control, so focus sits outside whatever is being taken away. Each method adds the button to the
 * form and makes it active. It then does the removal, and finally disposes the button and takes it
 * off the form again. When no form is found, the removal still happens without the focus step.
 */
using System;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms.Browser
{
    public class ControlHelper
    {
        /* RemoveAll */
        public static void RemoveAll(Control control)
        {
            // Null or childless controls are left untouched, so no button is created for them.
            if (control != null && control.Controls.Count > 0)
            {
                /* Hack */
                Button button = null;
                // FindForm walks up the parent chain; a control not yet placed on a form yields
                // null.
                Form form = control.FindForm();
                if (form != null)
                {
                    button = new Button();
                    button.Visible = false;
                    form.Controls.Add(button);
                    form.ActiveControl = button;
                }

                control.Controls.Clear();

                /* Hack end */
                if (form != null)
                {
                    button.Dispose();
                    form.Controls.Remove(button);
                }
            }
        }
        
        /* Remove */
        public static void Remove(Control.ControlCollection coll, Control item)
        {
            if (coll != null && item != null)
            {
                /* Hack */
                Button button = null;
                // The form is looked up from the item, so the item must still be attached when
                // this runs.
                Form form = item.FindForm();
                if (form != null)
                {
                    button = new Button();
                    button.Visible = false;
                    form.Controls.Add(button);

                    form.ActiveControl = button;
                }

                coll.Remove(item);
                
                /* Hack end */
                if (form != null)
                {
                    button.Dispose();
                    form.Controls.Remove(button);
                }
            }
        }
        
        /* RemoveAt */
        public static void RemoveAt(Control.ControlCollection coll, int index)
        {
            // Out-of-range indexes are ignored; with Count 2, index 2 or -1 does nothing.
            if (coll != null && index >= 0 && index < coll.Count)
            {
                Remove(coll, coll[index]);
            }
        }
        
        /* RemoveForm */
        public static void RemoveForm(Control source, Form form)
        {
            // If the source has no parent form but is itself a ContainerControl, it receives the
            // focus button instead.
            ContainerControl cont = source.FindForm();
            if (cont == null)
            {
                cont = source as ContainerControl;
            }

            Button button = new Button();
            if (cont != null)
            {
                button.Visible = false;
                cont.Controls.Add(button);

                cont.ActiveControl = button;
            }

            // Clearing Parent detaches the form from its host container.
            form.Parent = null;

            /* Hack end */
            if (cont != null)
            {
                button.Dispose();
                cont.Controls.Remove(button);
            }
        }
    }
}
