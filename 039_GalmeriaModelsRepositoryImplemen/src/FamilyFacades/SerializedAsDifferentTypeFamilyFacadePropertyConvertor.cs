using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Container;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// Represents an attribute for the converter <see cref="ISerializedAsDifferentTypeFamilyFacadePropertyConverter{TSerializedValue,TProperty}"/>
	/// </summary>
	internal sealed class SerializedAsDifferentTypeFamilyFacadePropertyConverterAttribute : Attribute
	{
	}

	/// <summary>
	/// Represents a converter from the family facade property type to the serialized value.
	/// </summary>
	internal abstract class SerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
		: ISerializedAsDifferentTypeFamilyFacadePropertyConverter<TSerializedValue, TProperty>
	{
		/// <inheritdoc/>
		public abstract TProperty FromSerializedValue(TSerializedValue value);

		/// <inheritdoc/>
		public abstract TSerializedValue ToSerializedValue(TProperty value);

		/// <inheritdoc />
		public Type SerializedValueType => typeof(TSerializedValue);

		/// <inheritdoc />
		public Type PropertyType => typeof(TProperty);
	}

	/// <summary>
	/// Represents a registrator for the family facade property converters.
	/// </summary>
	[CustomRegistrator]
	internal sealed class SerializedAsDifferentTypeFamilyFacadePropertyConvertersRegistrator
		: ICustomRegistrator<IApplicationLifetimeTag>
	{
		/// <inheritdoc/>
		public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IGalmeriaTypesProvider typesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

			// Every type marked with the converter attribute is registered per request in the
			// application scope; a converter without the attribute is not picked up even if it
			// derives from the base class.
			return typesProvider.TypesWithAttribute<SerializedAsDifferentTypeFamilyFacadePropertyConverterAttribute>()
				.Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
				.ToList();
		}
	}
}
