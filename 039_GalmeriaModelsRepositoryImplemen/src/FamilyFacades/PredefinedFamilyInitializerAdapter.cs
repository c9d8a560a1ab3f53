using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
	/// <summary>
	/// Represents the adapter for initializers.
	/// </summary>
	/// <typeparam name="TFacade">The type of the facade the initializer is intended for.</typeparam>
	/// <typeparam name="TInitializer">The type of the initializer</typeparam>
	internal sealed class PredefinedFamilyInitializerAdapter<TFacade, TInitializer> : IPredefinedFamilyInitializerAdapter
		where TFacade : class, IPredefinedFamilyFacade
		where TInitializer : IPredefinedFamilyInitializer<TFacade>
	{
		/// <summary>
		/// Stored as the concrete TInitializer so calls go to the generic Initialize for TFacade
		/// without a cast.
		/// </summary>
		private readonly TInitializer _initializer;

		/// <summary>
		/// Creates an instance of the <see cref="PredefinedFamilyInitializerAdapter{TFacade,TInitializer}"/>.
		/// </summary>
		/// <param name="initializer">The adaptee</param>
		public PredefinedFamilyInitializerAdapter(TInitializer initializer)
		{
			Guard.ThrowIf.Argument.IsNull(initializer, nameof(initializer));

			_initializer = initializer;
		}

		/// <inheritdoc/>
		public void Initialize(IPredefinedFamily family, ISet<DataFieldId>? fieldsToInitialize = null)
		{
			Guard.ThrowIf.Argument.IsNull(family, nameof(family));

			// The family is wrapped as a partially editable facade limited to fieldsToInitialize;
			// when that set is null, the scope is whatever AsPartialEditable applies for null.
			var wrappedFamily = family.AsPartialEditable<TFacade>(fieldsToInitialize);
			// The initializer sees only the typed wrapper, never the untyped family, which lets it
			// work against TFacade alone.
			_initializer.Initialize(wrappedFamily);
		}
	}
}
