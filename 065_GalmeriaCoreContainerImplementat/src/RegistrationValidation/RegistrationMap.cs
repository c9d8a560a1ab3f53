/*
 * A read-only result of registration analysis. It holds the per-type registrations and the map
 * from interfaces to implementing types, both passed in by its creator, and answers lookups by
 * exact type.
 */
using Galmeria.Core.Container.RegistrationValidation;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Galmeria.Core.Container.Implementation.RegistrationValidation
{
	sealed class RegistrationMap : IRegistrationMap
	{
		private readonly IReadOnlyDictionary<Type, IRegistrationInfo> _registrationMap;

		internal RegistrationMap(IReadOnlyDictionary<Type, IReadOnlyList<Type>> derivedTypesMap, IReadOnlyDictionary<Type, IRegistrationInfo> registrationMap)
		{
			Guard.ThrowIf.Argument.IsNull(derivedTypesMap, "derivedTypesMap");
			Guard.ThrowIf.Argument.IsNull(registrationMap, "registrationMap");

			// The values are copied into a list once, here; the dictionary itself is kept by
			// reference for lookups.
			this.RegistrationInfos = registrationMap.Values.ToList();

			this.DerivedTypesMap = derivedTypesMap;

			this._registrationMap = registrationMap;
		}

		public IReadOnlyList<IRegistrationInfo> RegistrationInfos { get; }

		public IReadOnlyDictionary<Type, IReadOnlyList<Type>> DerivedTypesMap { get; }

		public bool TryGetRegistrationFor(Type type, [MaybeNullWhen(false)]out IRegistrationInfo registrationInfo)
		{
			Guard.ThrowIf.Argument.IsNull(type, "type");
			// Matches only the exact registered type. An interface finds nothing here unless it
			// was registered itself; its implementers are listed in DerivedTypesMap.
			return this._registrationMap.TryGetValue(type, out registrationInfo);
		}
	}
}
