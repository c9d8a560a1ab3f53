/*
 * Collects registrations through the builder factory interface into a dictionary keyed by
 * component type, and Provide turns them into a RegistrationMap. Builders are shared with the
 * resulting map, but the interface map is computed only when Provide runs. An
 * AsImplementedInterfaces call made after Provide therefore does not appear in a map that was
 * already provided.
 */
using Galmeria.Collections.WriteProtected;
using Galmeria.Core.Container.RegistrationValidation;
using Galmeria.Container;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.Core.Container.Implementation.RegistrationValidation
{
	sealed class RegistrationMapAnalyzer : IRegistrationBuilderFactory
	{
		private readonly Dictionary<Type, RegistrationInfo> _registrationMap = new Dictionary<Type, RegistrationInfo>();

		IRegistrationBuilder IRegistrationBuilderFactory.RegisterType(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, "type");

			var registrationInfo = new RegistrationInfo(type);

			// Dictionary.Add throws an ArgumentException if the same type is registered twice,
			// whether through this method or through the two methods below.
			this._registrationMap.Add(type, registrationInfo);

			return registrationInfo;
		}

		IRegistrationBuilder IRegistrationBuilderFactory.RegisterType<TType>()
		{
			return ((IRegistrationBuilderFactory)this).RegisterType(typeof(TType));
		}

		IRegistrationBuilder IRegistrationBuilderFactory.RegisterGenericType(Type type)
		{
			Guard.ThrowIf.Argument.IsNull(type, "type");

			var registrationInfo = new RegistrationInfo(type);

			this._registrationMap.Add(type, registrationInfo);

			return registrationInfo;
		}

		IRegistrationBuilder IRegistrationBuilderFactory.RegisterTypeWithCustomDependencies(Type type, IReadOnlyCollection<ICustomDependency> dependencies)
		{
			Guard.ThrowIf.Argument.IsNull(type, "type");

			var registrationInfo = new RegistrationInfo(type);

			this._registrationMap.Add(type, registrationInfo);

			return registrationInfo;
		}

		IRegistrationBuilder IRegistrationBuilderFactory.RegisterInstance(object instance)
		{
			Guard.ThrowIf.Argument.IsNull(instance, "instance");

			var type = instance.GetType();
			// Several instances of one runtime type share a single entry, unlike the type
			// registrations. Registering that type later with RegisterType throws, because the key
			// already exists.
			if (!this._registrationMap.TryGetValue(type, out var registrationInfo))
			{
				registrationInfo = new RegistrationInfo(type);
				this._registrationMap.Add(type, registrationInfo);
			}

			return registrationInfo;
		}

		internal IRegistrationMap Provide()
		{
			var derivedTypesMap = this.GetDerivedTypesMap().ToDictionary(pair => pair.Key, pair => (IReadOnlyList<Type>)pair.Value);

			var map = this._registrationMap.ToDictionary(pair => pair.Key, pair => (IRegistrationInfo)pair.Value);

			return new RegistrationMap(derivedTypesMap, map);
		}

		private IReadOnlyDictionary<Type, List<Type>> GetDerivedTypesMap()
		{
			var map = new Dictionary<Type, List<Type>>();

			foreach (var pair in this._registrationMap)
			{
				var type = pair.Key;

				// Only registrations marked AsImplementedInterfaces contribute. For example, if A
				// implements IX and IY and B implements IX, the result maps IX to A and B, and
				// maps IY to A.
				if (pair.Value.IsAsImplementedInterfaces)
				{
					foreach (var implementedInterface in type.GetInterfaces())
					{
						if (!map.TryGetValue(implementedInterface, out var derivedTypes))
						{
							derivedTypes = new List<Type>();
							map.Add(implementedInterface, derivedTypes);
						}
						derivedTypes.Add(type);
					}
				}
			}

			return map;
		}
	}
}
