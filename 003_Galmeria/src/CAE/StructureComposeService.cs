/*
 * Shows an editing dialog for an AcadObject and then saves the object. Objects that do not
 * implement ICustomPropetyPage get a StructureComposeForm. Objects that do implement it get before
 * and after hooks around either their own page or one shared form.
 */
using System;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Studio.Tree;

namespace Galmeria.CAE
{
    public sealed class StructureComposeService : CwComponent
    {
        public void ShowStructureComposer(AcadObject obj, Predicate<IItem> filter)
        {
            var propertyPages = obj as ICustomPropetyPage;
            if (propertyPages == null)
            {
                do
                {
                    // A new form is built on each pass, and the loop repeats only while the form
                    // asks to be shown again and has an after-close action.
                    using (var form = new StructureComposeForm())
                    {
                        form.TreeControl.Filter = filter;
                        form.SetData(obj);
                        form.ShowDialog();
                        if (form.OnAfterCloseAction != null)
                        {
                            form.OnAfterCloseAction(obj);
                        }
                        if (form.ShowAgain && form.OnAfterCloseAction != null)
                        {
                            continue;
                        }
                    }
                    break;
                }
                while (true);
            }
            else
            {
                propertyPages.BeforShowPropPage();
                if (propertyPages.IsOwnPropertyPage())
                {
                    propertyPages.ShowProprtyPage();
                }
                else
                {
                    using (var form = new StructureComposeForm())
                    {
                        form.TreeControl.Filter = filter;
                        form.SetData(obj);
                        do
                        {
                            // The same form is handed to the object before each showing and is
                            // shown again while DoAction returns true; it is cleared with null
                            // afterwards.
                            propertyPages.SetForm(form);
                            form.ShowDialog();
                        } while (propertyPages.DoAction());
                        propertyPages.SetForm(null);
                    }
                }
                propertyPages.AfterShowPropPage();
            }
            // The object is saved on every path, including after its own property page.
            obj.Save();
        }
    }
}
