/*
 * Read-only tree wrapper that presents another IItem, the Child, as its own node. DbUtilityUnit
 * creates one for each child of a composite utility object. Text, category, description and both
 * images are read live from the Child on each call. Subscriptions to category, property and image
 * change events are attached straight to the Child's events. The Child is fixed at construction.
 * The image members fall back to null or an empty path when the Child provides no grid image.
 */
using System.Drawing.Design;
using System.Windows.Media;
using Galmeria.Data;
using Galmeria.Data.UI;
using Galmeria.Kit;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using System;
using System.ComponentModel;
using System.Windows;
using Galmeria.Studio;
using Galmeria.Studio.Forms;

namespace Galmeria.Acad
{
    class ViewItem : Item, ICategoryProvider, INotifyPropertyChanged, Galmeria.Studio.Forms.IPropertyGridImageProvider
    {
        /// <summary>
        /// Set only by the constructor; DbUtilityUnit finds the wrapper to remove by comparing this
        /// reference.
        /// </summary>
        [SubProperty(IsReadOnly = true)]
        public IItem Child { get; private set; }

        public ViewItem(IItem child)
        {
            Child = child;
        }

        public override string Text
        {
            get
            {
                // No text is cached, so a renamed child shows its new text the next time the tree
                // reads it.
                return Child.Text;
            }
        }

        public override string Category
        {
            get
            {
                // Throws when Child is null.
                return Child.Category;
            }
        }

        public override string Description
        {
            get
            {
                return Child.Description;
            }
        }

        public override Enum Image
        {
            get
            {
                return Child.Image;
            }
        }

        public override Enum ExpandedImage
        {
            get
            {
                return Child.ExpandedImage;
            }
        }

        event EventHandler ICategoryProvider.CategoryChanged
        {
            // Handlers go onto the Child's event, so adding and removing must both pass through
            // this wrapper to stay paired.
            add { Child.CategoryChanged += value; }
            remove { Child.CategoryChanged -= value; }
        }

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            // Property change notifications are raised by the Child, so bindings on the wrapper
            // update when the Child changes.
            add { Child.PropertyChanged += value; }
            remove { Child.PropertyChanged -= value; }
        }

        #region Item Members

        /// <summary>
        /// The wrapped item belongs to the linked object, so freeing the wrapper leaves it alone.
        /// </summary>
        public override void OnFree()
        {
            base.OnFree();
        }

        #endregion

        #region  Реализация Galmeria.Studio.Forms.IPropertyGridImageProvider

        private IPropertyGridImageProvider ChildPropertyGridImageProvider
        {
            get
            {
                return Child as IPropertyGridImageProvider;
            }
        }

        ImageSource Galmeria.Studio.Forms.IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                // A Child that is not a grid image provider yields no image rather than an error.
                if (ChildPropertyGridImageProvider == null)
                    return null;
                else
                    return ChildPropertyGridImageProvider.PropertyGridImage;
            }
        }

        string Galmeria.Studio.Forms.IPropertyGridImageProvider.PropertyGridImagePath
        {
            get
            {
                // An empty path stands for "no image path" when the Child provides none.
                if (ChildPropertyGridImageProvider == null)
                    return string.Empty;
                else
                    return ChildPropertyGridImageProvider.PropertyGridImagePath;
            }
        }

        event EventHandler Galmeria.Studio.Forms.IPropertyGridImageProvider.PropertyGridImageChanged
        {
            add {
                // When the Child is not a provider, the handler is silently not attached and
                // removing it is likewise a no-op.
                if (ChildPropertyGridImageProvider != null)
                {
                    ChildPropertyGridImageProvider.PropertyGridImageChanged += value;
                }
            }
            remove
            {
                if (ChildPropertyGridImageProvider != null)
                {
                    ChildPropertyGridImageProvider.PropertyGridImageChanged -= value;
                }
            }
        }

        #endregion
    }
}
