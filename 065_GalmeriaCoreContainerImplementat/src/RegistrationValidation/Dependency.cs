/*
 * A value object that pairs a required type with whether one or many instances are wanted. Two
 * instances are equal when both the type and the DependencyType match, so it works as a dictionary
 * or set key.
 */
using Galmeria.Core.Container.RegistrationValidation;
using System;

namespace Galmeria.Core.Container.Implementation.RegistrationValidation
{
	sealed class Dependency : IDependency, IEquatable<Dependency>
	{
		public Dependency(Type type, DependencyType dependencyType)
		{
			Guard.ThrowIf.Argument.IsNull(type, "type");

			this.Type = type;
			this.DependencyType = dependencyType;
		}

		public Type Type { get; }

		public DependencyType DependencyType { get; }

		public bool Equals(Dependency other)
		{
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			return (this.Type == other.Type) &&
				   (this.DependencyType == other.DependencyType);
		}

		public override bool Equals(object obj)
		{
			if (!ReferenceEquals(this, obj))
				return obj is Dependency dependency && this.Equals(dependency);

			return true;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Unchecked lets the multiplication wrap on overflow instead of throwing; the
				// enum's integer value is then mixed in by XOR.
				return (this.Type.GetHashCode() * 397) ^ (int)this.DependencyType;
			}
		}
	}
}
