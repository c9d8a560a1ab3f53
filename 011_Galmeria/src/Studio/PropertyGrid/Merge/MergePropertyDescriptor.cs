using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Galmeria.Utils;
using System.Diagnostics;
using Galmeria.Reflection;

namespace Galmeria.Studio.PropertyGrid.Merge
{   
    /// <summary>
    /// Property Descriptor merge class
    /// </summary>
    public class MergePropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// Словарь с дескрипторами свойств выбранныъ объектов
        /// </summary>
        private readonly Dictionary<ICustomTypeDescriptor, PropertyDescriptor> _descriptors;
        /// <summary>
        /// Признак доступности на чтение/редактирование
        /// </summary>
        private readonly bool _isReadOnly;
        /// <summary>
        /// Признак различия значений свойств объектов
        /// </summary>
        private bool _isDifferent;
        public string PropertyDescName { get; private set; }

        /// <summary>
        /// Различны ли значения свойств
        /// </summary>
        public bool IsDifferent
        {
            get
            {
                return _isDifferent;
            }
        }

        /// <summary>
        /// Merge class constructor.
        /// </summary>
        /// <param name="descriptors">Show descriptors dictionary</param>
        /// <param name="propertyDescName">Property descriptor name</param>
        /// <param name="isReadOnly">Признак доступности значения свойства на чтение</param>
        public MergePropertyDescriptor(Dictionary<ICustomTypeDescriptor, PropertyDescriptor> descriptors, string propertyDescName, bool isReadOnly)
            : base(propertyDescName, new Attribute[] { })
        {
            DiagnosticsService.AddRef(this, typeof(MergePropertyDescriptor));
            PropertyDescName = propertyDescName;
            _descriptors = descriptors;
            _isReadOnly = isReadOnly;
        }

        /// <summary>
        /// Check if can restore value
        /// </summary>
        /// <param name="component">The component_CanResetValue</param>
        /// <returns>false</returns>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        /// <summary>
        /// Retrieve value of property
        /// </summary>
        /// <param name="component">Retrieved object value_GetValue</param>
        /// <returns>Property value</returns>
        public override object GetValue(object component)
        {
            // GetValue ignores the component argument and reads every selected object; the first
            // value is the reference, and any later value not equal to it by object.Equals turns
            // the result into the placeholder.
            bool isFirst = true;
            // Reset on every read so IsDifferent always describes the latest GetValue call; it is
            // only meaningful after GetValue has run.
            _isDifferent = false;

            object result = null;

            // With an empty dictionary the loop never runs, so the result is null and IsDifferent
            // stays false.
            foreach (var item in _descriptors)
            {
                if(isFirst)
                {
                    result = item.Value.GetValue(item.Key.GetPropertyOwner(item.Value));
                    isFirst = false;
                }
                else
                {
                    object val = item.Value.GetValue(item.Key.GetPropertyOwner(item.Value));

                    if (!Equals(result, val))
                    {
                        // Once replaced, result holds the placeholder string, so every later value
                        // also compares unequal; the flag stays true and the placeholder is kept.
                        result = ShowEmpty ? "" : "*Различные*";
                        _isDifferent = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Restore value of property_ResetValue
        /// </summary>
        /// <param name="component">The component_ResetValue</param>
        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Set value of property
        /// </summary>
        /// <param name="component">Setting object_SetValue</param>
        /// <param name="value">Value of property</param>
        public override void SetValue(object component, object value)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            var setters = new Dictionary<ICustomTypeDescriptor, object>();

            // First pass only collects owners and pauses them; no value is written until every
            // IItemObject has had StopUpdate called.
            foreach (var item in _descriptors)
            {
                // получаем владельца, может отличается от component f/q
                var component2 = item.Key.GetPropertyOwner(item.Value);
                setters.Add(item.Key, component2);
                // если получили equpment то дергаем метод StopUpdate
                var s = component2 as IItemObject;

                if (s != null)
                {
                    s.StopUpdate();
                }
            }
            stopWatch.Stop();
            Trace.WriteLine(String.Format("MergePropertyDescriptor.SetValue.StopUpdate :{0}", stopWatch.Elapsed));

            // Start after Stop resumes rather than restarts, so each traced elapsed time is
            // cumulative: a 5 ms pause pass followed by a 3 ms write pass traces 8 ms for the
            // write line.
            stopWatch.Start();
            try
            {
                // устанавливаем значение свойства
                foreach (var item in _descriptors)
                {
                    // If any setter throws, the remaining objects are not written; the paused
                    // objects still reach BeginUpdate.
                    item.Value.SetValue(setters[item.Key], value);
                }
                stopWatch.Stop();
                Trace.WriteLine(String.Format("MergePropertyDescriptor.SetValue.SetValue :{0}", stopWatch.Elapsed));
            }
            finally
            {
                stopWatch.Start();
                // BeginUpdate is called on the same owners that were paused, in the setters' order,
                // after the writes are done or one of them has thrown.
                foreach (var item in setters)
                {
                    var updatable = item.Value as IItemObject;

                    if (updatable != null)
                    {
                        updatable.BeginUpdate();
                    }
                }
                stopWatch.Stop();
                Trace.WriteLine(String.Format("MergePropertyDescriptor.SetValue.BeginUpdate :{0}", stopWatch.Elapsed));
            }

            // After a successful set all objects share one value, so the differing flag is cleared
            // before listeners are notified.
            _isDifferent = false;
            OnValueChanged(component, EventArgs.Empty);
        }

        /// <summary>
        /// Check if property should be serialized
        /// </summary>
        /// <param name="component">Check object_ShouldSerializeValue</param>
        /// <returns>Is property should be serializable</returns>
        public override bool ShouldSerializeValue(object component)
        {
            // The component is passed straight to the first object's descriptor rather than that
            // object's owner.
            return FirstDescriptor.ShouldSerializeValue(component);
        }

        /// <summary>
        /// Type of component which property comes from
        /// </summary>
        public override Type ComponentType
        {
            get
            {
                return FirstDescriptor.ComponentType;
            }
        }

        /// <summary>
        /// Property is read only
        /// </summary>
        public override bool IsReadOnly
        {
            get
            {
                // Read-only if either the constructor flag or the first object's descriptor says
                // so; other objects' descriptors are not consulted.
                if (!_isReadOnly && !FirstDescriptor.IsReadOnly)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Type of property value
        /// </summary>
        public override Type PropertyType
        {
            get
            {
                return FirstDescriptor.PropertyType;
            }
        }

        /// <summary>
        /// Displays frindly name of property
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return FirstDescriptor.DisplayName;
            }
        }

        /// <summary>
        /// Gets the first descriptor from dictionary of descriptors
        /// </summary>
        public PropertyDescriptor FirstDescriptor
        {
            get
            {
                // Copies all values on every access; throws ArgumentOutOfRangeException when the
                // dictionary is empty. Dictionary order is not guaranteed, so "first" is whichever
                // entry enumeration yields first.
                var lst = _descriptors.Values.ToList();
                return lst[0];
            }
        }

        /// <summary>
        /// Property description
        /// </summary>
        public override string Description
        {
            get
            {
                return FirstDescriptor.Description;
            }
        }

        /// <summary>
        /// Имя свойства
        /// </summary>
        public override string Name
        {
            get
            {
                return PropertyDescName;
            }
        }

        /// <summary>
        /// Gets editor object that will be used by PropertyGrid control like CheckBox, TextBox etc
        /// </summary>
        /// <param name="editorBaseType">Editor base object_GetEditor</param>
        /// <returns>Editor object</returns>
        public override object GetEditor(Type editorBaseType)
        {
            return FirstDescriptor.GetEditor(editorBaseType);
        }

        /// <summary>
        /// Gets the name of category to which property belongs
        /// </summary>
        public override string Category
        {
            get
            {
                return FirstDescriptor.Category;
            }
        }

        /// <summary>
        /// Gets type converter for property
        /// </summary>
        public override TypeConverter Converter
        {
            get
            {
                return FirstDescriptor.Converter;
            }
        }

        /// <summary>
        /// Отображать пустое значение при различии
        /// </summary>
        public bool ShowEmpty { get; set; }

        /// <summary>
        /// Коллеция атрибутов свойства
        /// </summary>
        public override AttributeCollection Attributes
        {
            get
            {
                return FirstDescriptor.Attributes;
            }
        }
    }
}
