/*
 * Pairs a non-null instance with the static type TType, not the instance's runtime type.
 */
namespace Galmeria.Container {

	public sealed class CustomDependency<TType> : ICustomDependency {

		public CustomDependency(TType instance) {
			Guard.ThrowIf.Argument.IsNull(instance);

			Instance = instance;
		}

		public Type ImplementedInterface { get => typeof(TType); }

		public object Instance { get; }
	}
}
