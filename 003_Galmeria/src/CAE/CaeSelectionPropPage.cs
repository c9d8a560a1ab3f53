/*
 * Holds a tree of selection items under one root and lets the user pick one in a dialog. Items are
 * added under the root with AddSelectionItem; ShowWizard shows the tree, and when the dialog
 * closes with an item chosen, that item's Select runs.
 */
using System;
using System.Linq;
using Galmeria.Reflection;
using Galmeria.Studio.Core;
using Galmeria.Kit;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.CAE
{
    /// <summary>
    /// Base for a pickable entry; subclasses define what Select does.
    /// </summary>
    public abstract class CaeSelectionItem : ItemComposite
    {
        public abstract void Select();

        public CaeSelectionItem()
        {
            IsCategorized = true;
        }

        /// <summary>
        /// Fixed icon for every selection entry, whatever the subclass.
        /// </summary>
        public override Enum Image
        {
            get { return Images.SelectionItem; }
        }

    }
    
    class CaeSelectionRootItem : ItemComposite
    {
        public CaeSelectionRootItem() 
        {
            Text = "Выборки";
            IsCategorized = true;
        }

        public override Enum Image
        {
            get { return Images.SelectionRoot; }
        }  
    }
    
    public  class CaeSelectionPropPageService : CwComponent
    {
        [NotCheckedFieldOrPropCwComponent]
        CaeSelectionRootItem _rootItem = new CaeSelectionRootItem();

        /// <summary>
        /// Select is called after ShowDialog returns but before the form is disposed; when nothing
        /// was chosen, nothing happens.
        /// </summary>
        public void ShowWizard()
        {
            using (var f = new CaeSelectionServiceForm())
            {
                f.SetRoot(_rootItem);
                f.ShowDialog();

                var item = f.SelectedItem;
                if (item == null)
                    return;
                item.Select();
            }
        }

        internal  CaeSelectionRootItem RootItem
        {
            get { return _rootItem; }
            set { _rootItem = value; }
        }

        /// <summary>
        /// Entries go directly under the root, one level deep.
        /// </summary>
        public void AddSelectionItem(CaeSelectionItem item)
        {
            RootItem.Children.Add(item);
        }

        [NotCheckedFieldOrPropCwComponent]
        bool _showHiddenObjects = false;

        public bool ShowHiddenObjects
        {
            get { return _showHiddenObjects; }
            set { _showHiddenObjects = value; }
        }
    }    
}
