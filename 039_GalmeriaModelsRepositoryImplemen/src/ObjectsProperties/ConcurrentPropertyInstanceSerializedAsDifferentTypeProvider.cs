/*
 * Produces a typed property instance whose stored (serialized) value has one type but is exposed
 * as another. At construction it walks every converter in the schema. For each (serialized type,
 * property type) pair it closes the private generic WrapUntypedInstanceWithConverter method and
 * stores a delegate that calls it under a FamilyFacadePropertySerializationInfo key.
 * GetPropertyInstance then picks the delegate by the instance's ValueType and the requested
 * TProperty. The wrapper it returns converts values through the schema's converter for that pair.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Implementation.FamilyFacades;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using System;
using System.Reflection;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed partial class ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider : IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider
    {
        private readonly IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema _propertyConvertersSchema;
        private readonly ConstantDictionary<FamilyFacadePropertySerializationInfo, Func<IPropertyInstance, object>>? _serializedAsDifferentTypeInstanceCreators;
        /// <summary>
        /// Resolved once for the type; the NonPublic | Instance flags match the private instance
        /// method below. If that method cannot be found, type initialization fails with
        /// MissingMethodException.
        /// </summary>
        private static readonly MethodInfo WrapUntypedInstanceWithConverterMethod = typeof(ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider).GetMethod(nameof(WrapUntypedInstanceWithConverter), BindingFlags.NonPublic | BindingFlags.Instance) ?? throw new MissingMethodException(nameof(WrapUntypedInstanceWithConverter));

        public ConcurrentPropertyInstanceSerializedAsDifferentTypeProvider(IConcurrentSerializedAsDifferentTypeFamilyFacadePropertyConvertersSchema propertyConvertersSchema)
        {
            Guard.ThrowIf.Argument.IsNull(propertyConvertersSchema, nameof(propertyConvertersSchema));
            _propertyConvertersSchema = propertyConvertersSchema;
            // Must follow the assignment above, because building the creators reads
            // _propertyConvertersSchema.Converters.
            _serializedAsDifferentTypeInstanceCreators = GetSerializedAsDifferentTypeInstanceCreators();
        }

        public IPropertyInstance<TProperty> GetPropertyInstance<TProperty>(IPropertyInstance serializedValuePropertyInstance)
        {
            Guard.ThrowIf.Argument.IsNull(serializedValuePropertyInstance, nameof(serializedValuePropertyInstance));
            // The creators return object because they go through reflection, hence the cast. For
            // example, an instance whose ValueType is int, requested as string, selects the (int,
            // string) creator. That creator returns a
            // PropertyInstanceSerializedAsDifferentType<int, string>.
            return (IPropertyInstance<TProperty>)GetSerializedAsDifferentTypeInstanceCreator(serializedValuePropertyInstance.ValueType, typeof(TProperty)).Invoke(serializedValuePropertyInstance);
        }

        private IPropertyInstance<TProperty> WrapUntypedInstanceWithConverter<TSerializedValue, TProperty>(IPropertyInstance untypedPropertyInstance)
        {
            IPropertyInstance<TSerializedValue> serializedValuePropertyInstance = untypedPropertyInstance.AsProperty<TSerializedValue>();
            // The converter is fetched from the schema on every wrap, not captured when the
            // creators are built.
            ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty> propertyConverter = _propertyConvertersSchema.GetConverter<TSerializedValue, TProperty>();
            return new PropertyInstanceSerializedAsDifferentType<TSerializedValue, TProperty>(serializedValuePropertyInstance, propertyConverter);
        }

        private ConstantDictionary<FamilyFacadePropertySerializationInfo, Func<IPropertyInstance, object>> GetSerializedAsDifferentTypeInstanceCreators()
        {
            ConstantDictionary<FamilyFacadePropertySerializationInfo, Func<IPropertyInstance, object>>.Builder creatorsBuilder = ConstantDictionary.CreateBuilder<FamilyFacadePropertySerializationInfo, Func<IPropertyInstance, object>>();
            foreach (ISerializedAsDifferentTypeFamilyFacadePropertyConverter propertyConverter in _propertyConvertersSchema.Converters)
            {
                // Closing the generic method here happens once per converter, so each later call
                // only pays for MethodInfo.Invoke.
                MethodInfo converterWrappingMethod = WrapUntypedInstanceWithConverterMethod.MakeGenericMethod(propertyConverter.SerializedValueType, propertyConverter.PropertyType);
                Func<IPropertyInstance, object> creator = propertyInstance =>
                {
                    // Invoke runs the wrapper on this provider. An exception thrown inside it
                    // reaches the caller wrapped in TargetInvocationException.
                    object? wrappedInstance = converterWrappingMethod.Invoke(this, new Object[] { propertyInstance });
                    Guard.ThrowIf.Variable.IsNull(wrappedInstance, nameof(wrappedInstance));
                    return wrappedInstance;
                };
                // The key pairs serialized type with property type, matching the two types
                // GetPropertyInstance looks up with.
                FamilyFacadePropertySerializationInfo typeInfo = new FamilyFacadePropertySerializationInfo(propertyConverter.SerializedValueType, propertyConverter.PropertyType);
                creatorsBuilder.Add(typeInfo, creator);
            }
            return creatorsBuilder.MoveToConstant();
        }
    }
}
