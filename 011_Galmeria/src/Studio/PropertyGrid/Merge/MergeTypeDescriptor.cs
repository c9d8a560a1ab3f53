/*
 * Presents several objects as one merged type descriptor. Each object is used directly if it
 * implements ICustomTypeDescriptor, or is otherwise wrapped in an ObjectTypeDescriptor, and the
 * list keeps the input order. Type-level queries such as attributes, class name, converter, events
 * and editor are answered by the first descriptor alone. Properties are recomputed on every
 * request as the names that every descriptor offers as group-editable. Each such name becomes a
 * MergePropertyDescriptor that holds the matching property of every descriptor.
 */
using System;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using Galmeria.Utils;
using System.Reflection;
using System.Collections.Generic;
using Unity;
using Galmeria.Platform;
using Galmeria.Reflection;





namespace Galmeria.Studio.PropertyGrid.Merge
{
    public class MergeTypeDescriptor : ICustomTypeDescriptor
    {
        #region Fields
        /// <summary>
        /// Stays null until the first GetProperties call, and each call replaces it with a new
        /// collection.
        /// </summary>
        PropertyDescriptorCollection _properties;

        #endregion

        #region Functions




        #endregion

        #region Events

        #endregion

        #region Destructors
        /// <summary>
        /// Both collections are null-checked because _properties is only created on the first
        /// property request.
        /// </summary>
        ~MergeTypeDescriptor()
        {
            if (_properties != null)
            {
                _properties.Clear();
            }
            if (this.Descriptors != null)
            {
                this.Descriptors.Clear();
            }
        }

        #endregion

        #region Implementation of ICustomTypeDescriptor

        #endregion

        #region Variables
        /// <summary>
        /// Custom type descriptors list
        /// </summary>
        public List<ICustomTypeDescriptor> Descriptors { get; private set; }
        #endregion

        #region Construnctors and Destructors
        /// <summary>
        /// The read-only flag goes to each wrapper that is created and to every
        /// MergePropertyDescriptor built later. An empty sequence gives an empty Descriptors list.
        /// </summary>
        public MergeTypeDescriptor(IEnumerable<object> objects, bool isReadonly)
        {
            DiagnosticsService.AddRef(this, typeof(MergeTypeDescriptor));

            Descriptors = new List<ICustomTypeDescriptor>();
            foreach (object obj in objects)
            {
                ICustomTypeDescriptor descr = (obj as ICustomTypeDescriptor) ?? new ObjectTypeDescriptor(obj, isReadonly);       
                Descriptors.Add(descr);
            }
            IsReadOnly = isReadonly;
        }
        
        #endregion

        #region Methods
        protected bool IsReadOnly { get; set; }
        /// <summary>
        /// Returns null when no objects were supplied, so the members below that call through it
        /// throw NullReferenceException in that case.
        /// </summary>
        private ICustomTypeDescriptor FirstDescriptor
        {
            get
            {
                if (Descriptors.Count > 0)
                {
                    return Descriptors[0];
                }
                return null;
            }
        }
        #region ICustomTypeDescriptor Members

        /// <summary>
        /// This member and the ones after it ignore every object except the first.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return FirstDescriptor.GetAttributes();
        }

        public string GetClassName()
        {
            return FirstDescriptor.GetClassName();
        }

        public string GetComponentName()
        {
            return FirstDescriptor.GetComponentName();
        }

        public TypeConverter GetConverter()
        {
            return FirstDescriptor.GetConverter();
        }

        public EventDescriptor GetDefaultEvent()
        {
            return FirstDescriptor.GetDefaultEvent();
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return FirstDescriptor.GetDefaultProperty();
        }

        public object GetEditor(Type editorBaseType)
        {
            return FirstDescriptor.GetEditor(editorBaseType);
        }

        public EventDescriptorCollection GetEvents()
        {
            return FirstDescriptor.GetEvents();
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return FirstDescriptor.GetEvents(attributes);
        }

        /// <summary>
        /// The result is rebuilt on each call, so it follows whatever the descriptors currently
        /// report.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            FillProperties();
            return _properties;
        }

        private void FillProperties()
        {
            _properties = new PropertyDescriptorCollection(null);
            // Starts with every name from the first descriptor, and each descriptor's pass narrows
            // it to the names that descriptor also has.
            List<string> firstlist = new List<string>();
            foreach (PropertyDescriptor property in FirstDescriptor.GetProperties())
                firstlist.Add(property.Name);

            // Maps each property name to the PropertyDescriptor that each descriptor holds for it.
            Dictionary<string, Dictionary<ICustomTypeDescriptor, PropertyDescriptor>> listofprops = new Dictionary<string, Dictionary<ICustomTypeDescriptor, PropertyDescriptor>>();
            foreach (ICustomTypeDescriptor descriptor in Descriptors)
            {
                PropertyDescriptorCollection properties = descriptor.GetProperties();

                List<string> commonNames = new List<string>();
                foreach (PropertyDescriptor property in properties)
                {
                    // A CustomPropertyDescriptor with IsEditableInGroup false is left out, which
                    // also drops its name from the shared set. Any other descriptor type is always
                    // kept.
                    CustomPropertyDescriptor cp = property as CustomPropertyDescriptor;
                    if (cp == null || cp.IsEditableInGroup)
                    {
                        Dictionary<ICustomTypeDescriptor, PropertyDescriptor> list;
                        if (!listofprops.TryGetValue(property.Name, out list))
                        {
                            list = new Dictionary<ICustomTypeDescriptor, PropertyDescriptor>();
                            listofprops.Add(property.Name, list);
                        }

                        // Dictionary.Add throws ArgumentException if one descriptor lists the same
                        // name twice, or if the same descriptor instance appears twice in
                        // Descriptors.
                        list.Add(descriptor, property);

                        if (firstlist.Contains(property.Name))
                            commonNames.Add(property.Name);
                    }
                }

                // The order follows the current descriptor. For example, if the first has A,B,C,
                // the second A,C and the third C,A, the result is C,A.
                firstlist = commonNames;
            }

            // Every surviving name was found on each descriptor, so the lookup always has an
            // entry.
            foreach (string propName in firstlist)
                _properties.Add(new MergePropertyDescriptor(listofprops[propName], propName, IsReadOnly));

        }

        /// <summary>
        /// The attribute filter is ignored, and the result is the same as GetProperties().
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            FillProperties();
            return _properties;
        }

        /// <summary>
        /// Hands back the whole descriptor list for any pd, not a single owner.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {

            return Descriptors;
        }

        #endregion
        #endregion
    }
}
