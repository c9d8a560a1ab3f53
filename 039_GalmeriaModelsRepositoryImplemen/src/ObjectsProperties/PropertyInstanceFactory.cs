/*
 * Builds a typed property instance for a family field whose value type is known only at run time
 * as a Type. The factory looks up a creator by the description's value type in a dictionary read
 * once in its constructor. That creator returns a PropertyInstance<T> closed over its own T. Every
 * instance built by the factory shares the factory's value provider and dependency remover and
 * gets the connection access supplied on each call.
 */
using System;
using System.Linq.Expressions;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.Attributes;
using Galmeria.ExpressionEvaluator;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties
{
	[InstancePerRequest(typeof(IApplicationLifetimeTag))]
	internal sealed class PropertyInstanceFactory : IPropertyInstanceFactory
	{
		private readonly IConcurrentPropertyInstanceValueProvider	_propertyInstanceValueProvider;
		/// <summary>
		/// Read from the creators provider once, in the constructor; later calls use this same
		/// dictionary.
		/// </summary>
		private readonly ConstantDictionary<Type, IPropertyInstanceCreator>	_propertyInstanceCreators;
		private readonly IConcurrentDependencyRemover				_dependencyRemover;

		public PropertyInstanceFactory(IConcurrentPropertyInstanceCreatorsProvider propertyInstanceCreatorsProvider,
			IConcurrentPropertyInstanceValueProvider 	propertyInstanceValueProvider,
			IConcurrentDependencyRemover 				dependencyRemover)
		{
			Guard.ThrowIf.Argument.IsNull(propertyInstanceCreatorsProvider, nameof(propertyInstanceCreatorsProvider));
			Guard.ThrowIf.Argument.IsNull(propertyInstanceValueProvider, nameof(propertyInstanceValueProvider));
			Guard.ThrowIf.Argument.IsNull(dependencyRemover, nameof(dependencyRemover));
			_propertyInstanceCreators	= propertyInstanceCreatorsProvider.PropertyInstanceCreators;
			_propertyInstanceValueProvider	= propertyInstanceValueProvider;
			_dependencyRemover			= dependencyRemover;
		}

		/// <summary>
		/// The property instance of the family's field that the description names, typed by the
		/// description's value type.
		/// </summary>
		public IPropertyInstance CreatePropertyInstance(IRepositoryConnectionDataAccess connectionDataAccess, FamilyId familyId, IPropertyDescription propertyDescription)
		{
			Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
			Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

			// The description's ValueType must be an exact key. A type without a registered
			// creator throws KeyNotFoundException and creates nothing.
			if (!_propertyInstanceCreators.TryGetValue(propertyDescription.ValueType, out var creator))
			{
				throw new KeyNotFoundException($"There is no property instance creator for the value type {propertyDescription.ValueType}");
			}

			// The field id pairs the given family id with the description's PropertyId. A property
			// shared by several families therefore yields one distinct instance per family and
			// context.
			return creator.CreatePropertyInstance(new InstanceFieldId(familyId, propertyDescription.PropertyId), connectionDataAccess, propertyDescription,
				_propertyInstanceValueProvider, _dependencyRemover);
		}
	}

	/// <summary>
	/// Creates a PropertyInstance whose ValueType is always typeof(T), whatever the description
	/// passed in says. The value type stays consistent only because the factory picks this creator
	/// by that type.
	/// </summary>
	internal sealed class PropertyInstanceCreatorT<T>: IPropertyInstanceCreator
	{
		public IPropertyInstance	CreatePropertyInstance(InstanceFieldId instanceFieldId, IRepositoryConnectionDataAccess connectionDataAccess, IPropertyDescription repositoryPropertyDescription,
			IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
			IConcurrentDependencyRemover dependencyRemover)
		{
			Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
			Guard.ThrowIf.Argument.IsNull(repositoryPropertyDescription, nameof(repositoryPropertyDescription));
			Guard.ThrowIf.Argument.IsNull(propertyInstanceValueProvider, nameof(propertyInstanceValueProvider));
			Guard.ThrowIf.Argument.IsNull(dependencyRemover, nameof(dependencyRemover));
			return new PropertyInstance<T>(instanceFieldId, connectionDataAccess, repositoryPropertyDescription, propertyInstanceValueProvider, dependencyRemover);
		}
	}
}
