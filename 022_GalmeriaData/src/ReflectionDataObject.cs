/*
 * Wraps a CLR object created from the record's data type and keeps the record informed of changes
 * inside it. The object is built lazily on the first read of Object and loaded from the record. It
 * then receives the record id when it tracks one and is hooked up to image, category and kit
 * structure notifications. Category and kit structure changes arrive through weak event managers
 * and are dispatched in ReceiveWeakEvent, and a structure change saves the object back.
 * ResetObject drops the instance so that the next read rebuilds it.
 */
using System;
using System.Windows;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Wpf.WeekEventManagers;

namespace Galmeria.Data
{
    internal class ReflectionDataObject:DataObject, IWeakEventListener
    {
        private object _object;

        public ReflectionDataObject(DataType dataType):base(dataType)
        {            
        }
        #region IWeakEventListener members

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Returning true tells the weak event manager that the event was handled; any other
            // manager type is reported as not handled.
            if (managerType == typeof (CategoryChangedWeakEventManager))
            {
                CatProvCategoryChanged();
                return true;
            }
            else if (managerType == typeof (DbKit.DbKitStructureChangedWeakEventManager))
            {
                // A change in a kit's structure writes the current object back to the record.
                KitStructureChanged(sender, e);
                return true;
            }
            return false;
        }
        #endregion
        private object SetObject
        {
            set
            {
                // Runs for a different reference, or whenever the current object is null;
                // assigning the same non-null object again changes nothing.
                if (_object == null || _object != value)
                {
                    var categoryProvider = _object as ICategoryProvider;
                    try
                    {
                        // The old provider is unsubscribed before the new one is subscribed.
                        if (categoryProvider != null && _object != null)
                        {
                            CategoryChangedWeakEventManager.RemoveListener(categoryProvider, this);
                        }
                        categoryProvider = value as ICategoryProvider;
                        if (categoryProvider != null)
                        {
                            CategoryChangedWeakEventManager.AddListener(categoryProvider, this);
                        }
                    }
                    catch (NotImplementedException)
                    {
                        // Mono's WindowsBase has no WeakEventManager.GetCurrentManager: there a category change of the
                        // record's object is not passed on.
                    }
                    _object = value;
                }
            }
        }
        public override object Object
        {
            get 
            {
                if (_object == null)
                {
                    // The instance is stored first because LoadObject is passed the field that was
                    // just set.
                    SetObject = DataType.CreateInstance();
                    LoadObject(_object, true);
                    // Objects that carry a database id receive this record's Id.
                    if (_object is IDbIdProvider)
                    {
                        ((IDbIdProvider) _object).DbId = Id;
                    }
                    var imageProvider = _object as IPropertyGridImageProvider;
                    if (imageProvider != null)
                    {
                        imageProvider.PropertyGridImageChanged += ImageProviderOnPropertyGridImageChanged;
                    }
                    var kit = _object as DbKit;
                    if (kit != null)
                    {
                        try
                        {
                            kit.SubscribeStructureChanged(this);
                        }
                        catch (NotImplementedException)
                        {
                            // Mono has no WeakEventManager.GetCurrentManager (see SetObject): there a change of the
                            // kit's structure is not passed on.
                        }
                    }
                }

                return _object;
            }
        }      

        private void KitStructureChanged(object sender, EventArgs e)
        {
            SaveObject(Object);
        }


        private void ImageProviderOnPropertyGridImageChanged(object sender, EventArgs eventArgs)
        {
            OnPropertyGridImageChanged();
        }

        public override void ResetObject()
        {
            // Only the image handler is detached here; the field is cleared directly, not through
            // SetObject.
            var imageProvider = _object as IPropertyGridImageProvider;
            if (imageProvider != null)
            {
                imageProvider.PropertyGridImageChanged -= ImageProviderOnPropertyGridImageChanged;
            }
            _object = null;
        }

        private void CatProvCategoryChanged()
        {
            OnCategoryChanged();
        }

        public override string Category
        {
            get
            {
                // For data types that provide their own category, reading Category creates the
                // object if needed and returns its category, with base.Category as the fallback.
                // The setter writes only the base value.
                if (typeof(ICategoryProvider).IsAssignableFrom(DataTypedSource.DataType.Type))
                {
                    var provider = Object as ICategoryProvider;
                    if (provider != null)
                    {
                        return provider.Category;
                    }
                }
                return base.Category;
            }
            set
            {
                base.Category = value;
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
