using Galmeria.Collaboration.VCS.Utils.Commits;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.Scaffolding;

namespace Galmeria.ModelsRepository.CollaborationDataProvider
{
	/// <summary>
	/// Реализация интерфейса <see cref="IRepositoryDataProvider"/> для провайдера данных локального коллаборативного репозитория.
	/// </summary>
	[InstancePerRequest( typeof( IDataProviderLifetimeTag ) )]
	internal sealed class RepositoryDataProvider: BaseDisposable, IRepositoryDataProvider, IWorkingCopyControllerSource
	{
		/// <summary>
		/// Интерфейс для получения доступа на чтение к репозиторию.
		/// </summary>
		private readonly ReadAccess _readAccess;
		/// <summary>
		/// Интерфейс для получения доступа на запись в репозиторий.
		/// </summary>
		private readonly WriteAccess _writeAccess;
		/// <summary>
		/// Контроллер рабочей копии.
		/// </summary>
		private readonly IWorkingCopyController _workingCopyController;
		/// <summary>
		/// Объект синхронизации доступа к репозиторию.
		/// </summary>
		private readonly IRepositoryReaderWriterLock _rwLock;
		/// <summary>
		/// Конфигурация проекта.
		/// </summary>
		private readonly IProjectConfiguration _projectConfiguration;
		/// <summary>
		/// Схема описания типов объектов.
		/// </summary>
		private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
		/// <summary>
		/// Схема описания данных репозитория.
		/// </summary>
		private readonly IConcurrentRepositoryDataSchema _dataSchema;
		/// <summary>
		/// Расширение для провайдера доступа к данным, позволяющее управлять реакторами на изменение данных репозитория.
		/// </summary>
		private readonly IRepositoryEventReactorController _eventReactorController;
		/// <summary>
		/// Транзитная модель данных.
		/// </summary>
		private readonly ITransientModel _transientModel;
		/// <summary>
		/// Контроллер состояния повреждения репозитория.
		/// </summary>
		private readonly RepositoryCorruptionStateController _repositoryCorruptionStateController;

		/// <summary>
		/// Создаёт объект.
		/// </summary>
		/// <param name="projectConfiguration">Конфигурация проекта.</param>
		/// <param name="workingCopyController">Контроллер рабочей копии.</param>
		/// <param name="typeDefinitionSchema">Схема описания типов объектов.</param>
		/// <param name="dataSchema">Схема описания данных репозитория.</param>
		/// <param name="eventPublisher">Публикатор событий о поступлении изменений в репозиторий.</param>
		/// <param name="commitsProvider">Провайдер времени фиксаций изменений.</param>
		/// <param name="localChangesProvider">Провайдер данных локальных изменений.</param>
		/// <param name="transactionsProvider">Провайдер данных транзакций.</param>
		/// <param name="branchesProvider">Провайдер данных ветвлений.</param>
		/// <param name="eventReactorController">Расширение для провайдера доступа к данным, позволяющее управлять реакторами на изменение данных репозитория.</param>
		/// <param name="transientModel">Транзитная модель данных.</param>
		/// <param name="guidCreator">Создатель <see cref="Guid"/> значений.</param>
		public RepositoryDataProvider( IProjectConfiguration projectConfiguration, IWorkingCopyController workingCopyController, IConcurrentTypeDefinitionSchema typeDefinitionSchema,
			IConcurrentRepositoryDataSchema dataSchema, IRepositoryEventPublisher eventPublisher, ICommitsProvider commitsProvider,
			ILocalChangesProvider localChangesProvider, ITransactionsProvider transactionsProvider, IBranchesProvider branchesProvider,
			IRepositoryEventReactorController eventReactorController, ITransientModel transientModel, IConcurrentGuidCreator guidCreator )
		{
			// Every dependency is checked before any field is set, so a null argument throws
			// before any object is built.
			Guard.ThrowIf.Argument.IsNull( projectConfiguration, nameof( projectConfiguration ) );
			Guard.ThrowIf.Argument.IsNull( transientModel, nameof( transientModel ) );
			Guard.ThrowIf.Argument.IsNull( eventReactorController, nameof( eventReactorController ) );
			Guard.ThrowIf.Argument.IsNull( branchesProvider, nameof( branchesProvider ) );
			Guard.ThrowIf.Argument.IsNull( workingCopyController, nameof( workingCopyController ) );
			Guard.ThrowIf.Argument.IsNull( typeDefinitionSchema, nameof( typeDefinitionSchema ) );
			Guard.ThrowIf.Argument.IsNull( dataSchema, nameof( dataSchema ) );
			Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof( eventPublisher ) );
			Guard.ThrowIf.Argument.IsNull( commitsProvider, nameof( commitsProvider ) );
			Guard.ThrowIf.Argument.IsNull( localChangesProvider, nameof( localChangesProvider ) );
			Guard.ThrowIf.Argument.IsNull( transactionsProvider, nameof( transactionsProvider ) );
			Guard.ThrowIf.Argument.IsNull( guidCreator, nameof( guidCreator ) );

			_projectConfiguration = projectConfiguration;
			_typeDefinitionSchema = typeDefinitionSchema;
			_dataSchema = dataSchema;
			_eventReactorController = eventReactorController;
			_transientModel = transientModel;
			_workingCopyController = workingCopyController;
			// The lock is created here, not injected, so each provider instance has its own lock;
			// callers reach it only through RwLock.
			_rwLock = new RepositoryReaderWriterLock();
			// The corruption controller is created here and shared with WriteAccess below, so the
			// corruption state that WriteAccess tracks is what IsRepositoryCorrupted reports.
			_repositoryCorruptionStateController = new RepositoryCorruptionStateController();

			// Read access depends only on the schema, the working copy and the providers; it gets
			// no serializer and no corruption controller.
			_readAccess = new ReadAccess( typeDefinitionSchema, _workingCopyController, commitsProvider, localChangesProvider, transactionsProvider, branchesProvider );
			// SerializeCallback is handed over as a delegate, so WriteAccess triggers the save of
			// local changes without holding the provider itself.
			_writeAccess = new WriteAccess( _workingCopyController, SerializeCallback, eventPublisher, _repositoryCorruptionStateController, guidCreator );
		}

		/// <summary>
		/// Explicit implementation: the controller can be reached only through
		/// IWorkingCopyControllerSource, and throws once the provider is disposed.
		/// </summary>
		IWorkingCopyController IWorkingCopyControllerSource.WorkingCopyController
		{
			get
			{
				ThrowIfDisposed();
				return _workingCopyController;
			}
		}

		/// <summary>
		/// Расширение для провайдера доступа к данным, позволяющее управлять реакторами на изменение данных репозитория.
		/// </summary>
		public IRepositoryEventReactorController EventReactorController
		{
			get
			{
				ThrowIfDisposed();
				return _eventReactorController;
			}
		}

		/// <summary>
		/// Схема описания типов объектов.
		/// </summary>
		public IConcurrentTypeDefinitionSchema TypeDefinitionSchema
		{
			get
			{
				ThrowIfDisposed();
				return _typeDefinitionSchema;
			}
		}

		/// <summary>
		/// Схема описания данных репозитория.
		/// </summary>
		public IConcurrentRepositoryDataSchema DataSchema
		{
			get
			{
				ThrowIfDisposed();
				return _dataSchema;
			}
		}

		/// <summary>
		/// Объект синхронизации доступа к репозиторию.
		/// </summary>
		public IRepositoryReaderWriterLock RwLock
		{
			get
			{
				ThrowIfDisposed();
				return _rwLock;
			}
		}

		/// <summary>
		/// Транзитная модель данных.
		/// </summary>
		public ITransientModel TransientModel
		{
			get
			{
				ThrowIfDisposed();
				return _transientModel;
			}
		}

		/// <summary>
		/// Ссылка на размещение репозитория.
		/// </summary>
		public IProjectLocation ProjectLocation => _projectConfiguration.ProjectLocation;

		/// <summary>
		/// Возвращает признак повреждения репозитория.
		/// </summary>
		public bool IsRepositoryCorrupted()
		{
			// Does not call ThrowIfDisposed, so the corruption flag can still be read after the
			// provider is disposed.
			return _repositoryCorruptionStateController.IsCorrupted;
		}

		/// <summary>
		/// Возвращает интерфейс для получения доступа на чтение репозитория.
		/// </summary>
		public IDataProviderReadAccess GetReadAccess()
		{
			ThrowIfDisposed();
			return _readAccess;
		}

		/// <summary>
		/// Возвращает интерфейс для получения доступа на запись в репозиторий.
		/// </summary>
		public IDataProviderWriteAccess GetWriteAccess()
		{
			ThrowIfDisposed();
			return _writeAccess;
		}

		/// <summary>
		/// Сериализует данные рабочей копии на диск.
		/// </summary>
		private void SerializeCallback()
		{
			// WriteAccess may still hold this delegate; once the provider is disposed, invoking it
			// throws instead of saving to disk.
			ThrowIfDisposed();

			// Writes the working copy's local changes to disk; any exception from the save goes to
			// the WriteAccess code that invoked the callback.
			_workingCopyController.SaveLocalChanges();
		}

		/// <summary>
		/// Освобождает управляемые ресурсы объекта.
		/// </summary>
		protected override void FreeManagedResources()
		{
			// Write access is disposed before read access. The lock, the corruption controller and
			// the injected dependencies are not disposed here.
			_writeAccess.Dispose();
			_readAccess.Dispose();
		}
	}
}
