/*
 * Records one component registration for validation. At construction it reads the parameters of
 * every public instance constructor and turns each one into a Dependency, keeping duplicates
 * across constructors. Only AsImplementedInterfaces and SingleInstance change state. The other
 * builder calls return the same object unchanged, so chained registration code runs without
 * effect.
 */
using Galmeria.Core.Container.RegistrationValidation;
using Galmeria.Container;
using Galmeria.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galmeria.Core.Container.Implementation.RegistrationValidation
{
	sealed class RegistrationInfo : IRegistrationBuilder, IRegistrationInfo
	{
		public RegistrationInfo(Type componentType)
		{
			Guard.ThrowIf.Argument.IsNull(componentType, "componentType");

			this.ComponentType = componentType;

			this.Dependencies = this.ComponentType.GetParametersFromAllConstructors(BindingFlags.Public | BindingFlags.Instance).Select(GetParameterType).ToList();
		}

		public Type ComponentType { get; }

		public bool IsAsImplementedInterfaces { get; private set; }

		public bool IsSingleInstance { get; private set; }

		IRegistrationBuilder IRegistrationBuilder.AsImplementedInterfaces()
		{
			this.IsAsImplementedInterfaces = true;
			return this;
		}

		public IRegistrationBuilder AsSelf()
		{
			return this;
		}

		IRegistrationBuilder IRegistrationBuilder.SingleInstance()
		{
			this.IsSingleInstance = true;
			return this;
		}

		IRegistrationBuilder IRegistrationBuilder.AutoActivate()
		{
			return this;
		}

		IRegistrationBuilder IRegistrationBuilder.ExternallyOwned()
		{
			return this;
		}

		public IRegistrationBuilder AddResolveHandler(Type type)
		{
			return this;
		}

		public IReadOnlyList<IDependency> Dependencies { get; }

		private static IDependency GetParameterType(ParameterInfo parameterInfo)
		{
			var type = parameterInfo.ParameterType;

			var dependencyType = DependencyType.Single;

			// Unwrapping alternates between collection layers and delegate layers until neither
			// applies, because removing one kind of layer can expose the other. Once any
			// collection layer is seen, the result stays Multiple.
			while (type.IsIEnumerable() || IsDelegate(type))
			{
				while (type.IsIEnumerable())
				{
					// Strings are not unwrapped any further and keep the kind found so far, so a
					// string reached inside a collection still counts as Multiple.
					if (type == typeof(string))
					{
						return new Dependency(type, dependencyType);
					}

					dependencyType = DependencyType.Multiple;
					type = type.GetCollectionSubType();
				}

				while (IsDelegate(type))
				{
					type = type.GetDelegateReturnType();
				}
			}

			return new Dependency(type, dependencyType);
		}

		private static bool IsDelegate(Type type)
		{
			return typeof(MulticastDelegate).IsAssignableFrom(type);
		}
	}
}
