/*
 * Turns an expression over a predefined facade into a typed property instance. The expression is
 * mapped to a field id, the family's untyped property for that id is fetched, and it is adapted to
 * TProperty. The adaptation is direct when the stored value type already matches; otherwise a
 * provider for values serialized as a different type supplies it. When an editable-field set is
 * given and the field is not in it, the result is wrapped in PropertyInstanceWithEmptySetters.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Services;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties
{
	internal sealed class PropertyInstanceByAccessorProvider<TFacade> : IPropertyInstanceByAccessorProvider<TFacade> where TFacade: IPredefinedFamilyFacade
	{
		private readonly IConcurrentFamilyFacadeFieldIdProvider						_fieldIdProvider;
		private readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider	_propertyInstanceSerializedAsDifferentTypeProvider;
		private readonly IPredefinedFamily											_family;
		/// <summary>
		/// Null means no restriction, so every field's instance is returned unwrapped. An empty
		/// set, by contrast, wraps every field.
		/// </summary>
		private readonly ISet<DataFieldId>?											_editableFields;

		public PropertyInstanceByAccessorProvider(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
		                                          IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider propertyInstanceSerializedAsDifferentTypeProvider,
		                                          IPredefinedFamily family,
		                                          ISet<DataFieldId>?	editableFields)
		{
			Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
			Guard.ThrowIf.Argument.IsNull(propertyInstanceSerializedAsDifferentTypeProvider, nameof(propertyInstanceSerializedAsDifferentTypeProvider));
			Guard.ThrowIf.Argument.IsNull(family, nameof(family));
			_fieldIdProvider						= fieldIdProvider;
			_propertyInstanceSerializedAsDifferentTypeProvider	= propertyInstanceSerializedAsDifferentTypeProvider;
			_family									= family;
			_editableFields							= editableFields;
		}

		public IPropertyInstance<TProperty> GetPropertyInstance<TProperty>(Expression<Func<TFacade, TProperty>> accessor)
		{
			Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

			// The accessor expression is used only to find the field id. It is never compiled or
			// run against a facade.
			DataValueFieldId	id					= _fieldIdProvider.FromPredefinedFacade(accessor);
			IPropertyInstance	propertyInstance	= _family.GetProperty(id);
			var					access				= GetPropertyInstanceFromSerializedValue<TProperty>(propertyInstance);

			// access always readable, but not always writable
			if(_editableFields!=null && !_editableFields.Contains(id))
				return WrapAccessWithEmptySetters(access);

			return access;
		}

		private IPropertyInstance<TProperty> GetPropertyInstanceFromSerializedValue<TProperty>(IPropertyInstance serializedValuePropertyInstance)
		{
			// The type recorded on the stored property is compared exactly with TProperty, so a
			// base or derived type also goes through the provider.
			if(serializedValuePropertyInstance.ValueType!=typeof(TProperty))
				return _propertyInstanceSerializedAsDifferentTypeProvider.GetPropertyInstance<TProperty>(serializedValuePropertyInstance);
				
			// Same type, so the existing property object is returned itself, cast to its typed
			// interface.
			return serializedValuePropertyInstance.AsProperty<TProperty>();
		}

		private static IPropertyInstance<TProperty> WrapAccessWithEmptySetters<TProperty>(IPropertyInstance<TProperty> instanceAccess)
		{
			return new PropertyInstanceWithEmptySetters<TProperty>(instanceAccess);
		}
	}
}
