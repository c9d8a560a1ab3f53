using System.Collections.Generic;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// Реализация интерфейса <see cref="IRepositoryEventPublisher"/>.
	/// </summary>
	[InstancePerMatchingLifetimeScope( typeof( IDataProviderLifetimeTag ) )]
	internal sealed class RepositoryEventPublisher: IRepositoryEventPublisher, IRepositoryEventReactorController
	{
		/// <summary>
		/// Коллекция реакторов на изменения данных репозитория.
		/// </summary>
		private readonly List<IDataProviderChangeReactor> _reactors = new List<IDataProviderChangeReactor>();


		#region IRepositoryEventReactorController implementation

		/// <summary>
		/// Добавляет в репозиторий реактор на изменения данных,
		/// которым публикатор должен будет оповещать
		/// подписчиков о поступивших изменениях.
		/// </summary>
		/// <param name="reactor">Добавляемый реактор.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reactor"/> равен null.</exception>
		public void AddReactor( IDataProviderChangeReactor reactor )
		{
			// A null reactor is rejected here, so the publish loops never call a null entry. The
			// same reactor can be added twice and is then notified twice.
			Guard.ThrowIf.Argument.IsNull( reactor, nameof( reactor ) );

			_reactors.Add( reactor );
		}

		/// <summary>
		/// Удаляет из провайдера данных репозитория реактор на изменения.
		/// </summary>
		/// <param name="reactor">Удаляемый реактор.</param>
		/// <returns>true, если реактор найден и удалён, иначе - false.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="reactor"/> равен null.</exception>
		public bool RemoveReactor( IDataProviderChangeReactor reactor )
		{
			Guard.ThrowIf.Argument.IsNull( reactor, nameof( reactor ) );

			// List.Remove takes out only the first matching entry, so a reactor added twice is
			// still notified once after one removal.
			return _reactors.Remove( reactor );
		}

		#endregion

		#region IRepositoryEventPublisher implementation

		/// <summary>
		/// Публикует изменения данных репозитория.
		/// </summary>
		public void PublishChanges( IReadOnlyList<ChangeDescription> changeDescriptions )
		{
			Guard.ThrowIf.Argument.IsNull( changeDescriptions, nameof( changeDescriptions ) );

			// Reactors are notified in the order they were added. Adding or removing a reactor
			// from inside a callback changes the list during the loop, and the enumerator then
			// throws InvalidOperationException.
			foreach( var reactor in _reactors )
			{
				// The same list instance goes to every reactor. If a reactor throws, the reactors
				// after it are not notified.
				reactor.ModelStateChanged( changeDescriptions );
			}
		}

		/// <summary>
		/// Публикует факт изменений файлов системы контроля версий.
		/// </summary>
		public void PublishVCSChanged()
		{
			// With no reactors the loop does nothing. An exception from one reactor stops
			// notification of the rest.
			foreach( var reactor in _reactors )
			{
				reactor.VCSChanged();
			}
		}


		/// <summary>
		/// Публикует факт изменений в списке локальных изменений.
		/// </summary>
		public void PublishLocalChangesListChanged()
		{
			foreach( var reactor in _reactors )
			{
				reactor.LocalChangesListChanged();
			}
		}

		#endregion
	}
}
