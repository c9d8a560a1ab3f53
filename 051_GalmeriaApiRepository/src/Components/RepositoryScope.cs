/*
 * Builds the dependency registry for one repository project. The constructor checks its inputs,
 * registers the given location, configuration and external data providers as ready objects, and
 * then registers a factory for each collaboration service. These factories chain through Resolve:
 * working copy, VCS and remote server controllers at the top, then providers, per-project data
 * providers, serializers and mergers. Each factory body runs Resolve only when the factory is
 * invoked, so the registration order does not have to follow dependency order. The factories also
 * resolve stream factories, schemas, a logger and an HTTP client provider that this constructor
 * does not register itself.
 */
using Galmeria.Collaboration.Core.Merging;
using Galmeria.Collaboration.Core.Result;
using Galmeria.Collaboration.Core.State;
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS.Utils.Commits;
using Galmeria.CollaborationClient;
using Galmeria.CollaborationClient.Implementation;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.DataStream;
using Galmeria.ModelsRepository.CollaborationDataProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.Commits;
using Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.Merging;
using Galmeria.ModelsRepository.CollaborationDataProvider.RemoteServer;
using Galmeria.ModelsRepository.CollaborationDataProvider.TransactionsProvider;
using Galmeria.ModelsRepository.CollaborationDataProvider.WorkingCopy;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Fields;
using Galmeria.ModelsRepository.DataProviderAccess;
using Guard;
using Galmeria.Common.Logging;
using System.Collections.Generic;

namespace Galmeria.Api.Repository.Components
{
    internal sealed class RepositoryScope
        : ComponentsScope
    {
        /// <summary>
        /// Initializes project scope.
        /// </summary>
        /// <param name="applicationScope">
        /// <see cref="ApplicationScope"/> object.
        /// </param>
        /// <param name="location">
        /// <see cref="IProjectLocation"/> object.
        /// </param>
        /// <param name="projectConfiguration">
        /// <see cref="IProjectConfiguration"/> object.
        /// </param>
        public RepositoryScope(
            ApplicationScope applicationScope,
            IReadOnlyList<IExternalRepositoryDataProvider> externalRepositoryDataProviders,
            IProjectLocation location,
            IProjectConfiguration projectConfiguration) : base(applicationScope)
        {
            #region Check parameters...

            // A null for any of the four arguments throws here, before any Register call, so the
            // scope is never left partly registered.
            ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));
            ThrowIf.Argument.IsNull(location, nameof(location));
            ThrowIf.Argument.IsNull(externalRepositoryDataProviders, nameof(externalRepositoryDataProviders));
            ThrowIf.Argument.IsNull(applicationScope, nameof(applicationScope));

            #endregion

            #region Register resources...

            // These three are registered as already-built objects, which the factories below read
            // back through Resolve.
            Register(location);
            Register(projectConfiguration);
            Register(externalRepositoryDataProviders);
            // The reactor receives the configuration through Resolve, so it gets whatever object
            // was registered at that time.
            Register(() => new ProjectDataProviderResolveReactor(Resolve<IProjectConfiguration>()));
            // The scope passes itself to the factory, which can then resolve any of the services
            // registered here.
            Register<IRepositoryDataProvider>(() => RepositoryDataProviderFactory.Create(this));
            // This controller needs the event publisher, the commits provider and the data
            // providers, which are registered further down. That works because the lambda only
            // calls Resolve when it is invoked.
            Register<IWorkingCopyController>(() => new WorkingCopyController(
                Resolve<IWorkingCopyProjectDataProvider>(),
                Resolve<IVCSController>(),
                Resolve<IRemoteServerController>(),
                Resolve<IEditableLocalChangesProvider>(),
                Resolve<IEditableTransactionsProvider>(),
                Resolve<Galmeria.Collaboration.Core.State.IModelsRepository>(),
                Resolve<IRepositoryEventPublisher>(),
                Resolve<Galmeria.Collaboration.VCS.Utils.Commits.ICommitsProvider>(),
                Resolve<IEditableBranchesProvider>(),
                Resolve<System.Collections.Generic.IReadOnlyList<Galmeria.ModelsRepository.DataProviderAccess.IExternalRepositoryDataProvider>>()));
            // This factory and the one for the reactor controller return the same publisher. An
            // object obtained through one interface is therefore the same instance as one obtained
            // through the other.
            var repositoryEventPublisher = new RepositoryEventPublisher();
            Register<IRepositoryEventPublisher>(() => repositoryEventPublisher);
            // This factory and the IEditableCommitsProvider one each construct their own
            // CommitsProvider, so the objects they return are distinct. Both read through the same
            // ICommitsProjectDataProvider registration.
            Register<Galmeria.Collaboration.VCS.Utils.Commits.ICommitsProvider>(() => new CommitsProvider(Resolve<ICommitsProjectDataProvider>()));
            Register<ICommitsProjectDataProvider>(() => new CommitsProjectDataProvider(Resolve<IProjectConfiguration>(), Resolve<IConcurrentSeekableBinaryDataStreamFactory>(), Resolve<Galmeria.Collaboration.Serialization.ICommitsSerializer>()));
            // As with commits, the read-only and editable interfaces for local changes,
            // transactions and branches each have their own factory and get separate provider
            // objects.
            Register<Galmeria.ModelsRepository.CollaborationDataProvider.LocalChangesProvider.ILocalChangesProvider>(() => new LocalChangesProvider(Resolve<ILocalChangesProjectDataProvider>()));
            Register<ITransactionsProvider>(() => new TransactionsProvider(Resolve<ITransactionsProjectDataProvider>()));
            Register<Galmeria.ModelsRepository.CollaborationDataProvider.BranchesProvider.IBranchesProvider>(() => new BranchesProvider(Resolve<IBranchesProjectDataProvider>()));
            Register<Galmeria.ModelsRepository.DataProviderAccess.IRepositoryEventReactorController>(() => repositoryEventPublisher);
            // The transient model depends on IWorkingCopyController and shares IFieldFactory with
            // ModelStateFactory.
            Register<ITransientModel>(() => new TransientModel(
                Resolve<IFieldFactory>(),
                Resolve<Galmeria.Collaboration.Core.State.IModelsRepository>(),
                Resolve<IWorkingCopyController>()));
            // The working copy and remote server data providers take the plain concurrent stream
            // factory. The commits, branches and transactions data providers take the seekable
            // one, and local changes takes the one seekable by markers.
            Register<IWorkingCopyProjectDataProvider>(() => new WorkingCopyProjectDataProvider(Resolve<IProjectConfiguration>(), Resolve<IConcurrentBinaryDataStreamFactory>()));
            // The VCS controller works on the editable commits provider and hands transaction
            // merging to ITransactionsMerger.
            Register<IVCSController>(() => new VCSController(Resolve<IEditableCommitsProvider>(), Resolve<ITransactionsMerger>()));
            // The remote server controller resolves the same editable commits, branches and
            // transactions interfaces as the working copy controller.
            Register<IRemoteServerController>(() => new RemoteServerController(Resolve<IProjectConfiguration>(), Resolve<IRemoteServerProjectDataProvider>(), Resolve<ICollaborationVCSClient>(), Resolve<IEditableCommitsProvider>(), Resolve<IEditableBranchesProvider>(), Resolve<IEditableTransactionsProvider>()));
            Register<IEditableLocalChangesProvider>(() => new LocalChangesProvider(Resolve<ILocalChangesProjectDataProvider>()));
            Register<IEditableTransactionsProvider>(() => new TransactionsProvider(Resolve<ITransactionsProjectDataProvider>()));
            // The models repository is built from the internal repository state and the operation
            // revert registry registered below.
            Register<Galmeria.Collaboration.Core.State.IModelsRepository>(() => new Galmeria.Collaboration.Core.State.ModelsRepository(Resolve<IRepositoryStateInternal>(), Resolve<IOperationRevertRegistry>()));
            Register<IEditableBranchesProvider>(() => new BranchesProvider(Resolve<IBranchesProjectDataProvider>()));
            Register<ICommitsSerializer>(() => new CommitsSerializer());
            Register<ILocalChangesProjectDataProvider>(() => new LocalChangesProjectDataProvider(Resolve<IProjectConfiguration>(), Resolve<IConcurrentSeekableByMarkersBinaryDataStreamFactory>(), Resolve<ILocalChangesSerializer>()));
            Register<IBranchesProjectDataProvider>(() => new BranchesProjectDataProvider(Resolve<IProjectConfiguration>(), Resolve<IConcurrentSeekableBinaryDataStreamFactory>(), Resolve<IBranchesSerializer>()));
            Register<ITransactionsProjectDataProvider>(() => new TransactionsProjectDataProvider(Resolve<IProjectConfiguration>(), Resolve<IConcurrentSeekableBinaryDataStreamFactory>(), Resolve<ITransactionsSerializer>()));
            Register<IFieldFactory>(() => new FieldFactory(Resolve<IConcurrentTypeDefinitionSchema>()));
            Register<IEditableCommitsProvider>(() => new CommitsProvider(Resolve<ICommitsProjectDataProvider>()));
            Register<IRemoteServerProjectDataProvider>(() => new RemoteServerProjectDataProvider(Resolve<IProjectConfiguration>(), Resolve<IConcurrentBinaryDataStreamFactory>()));
            // The merger edits transactions through IEditableTransactionsProvider and delegates
            // per-operation merging to IOperationsMerger.
            Register<ITransactionsMerger>(() => new TransactionsMerger(Resolve<IEditableTransactionsProvider>(), Resolve<IOperationsMerger>(), Resolve<ILogger>()));
            // The VCS client resolves the same branches, commits and transactions serializer
            // registrations that the project data providers use.
            Register<ICollaborationVCSClient>(() => new CollaborationVCSClient(Resolve<IConcurrentBinaryDataStreamFactory>(), Resolve<IBranchesSerializer>(), Resolve<ICommitsSerializer>(), Resolve<ITransactionsSerializer>(), Resolve<IConcurrentHttpClientProvider>()));
            Register<IRepositoryStateInternal>(() => new RepositoryState(Resolve<IModelStateFactory>()));
            Register<IOperationRevertRegistry>(() => new OperationRevertRegistry());
            Register<ILocalChangesSerializer>(() => new LocalChangesSerializer());
            // Operation serialization comes from IOperationsSerializer, which this constructor
            // does not register.
            Register<ITransactionsSerializer>(() => new TransactionsSerializer(Resolve<IOperationsSerializer>()));
            Register<IBranchesSerializer>(() => new BranchesSerializer());
            Register<IOperationsMerger>(() => new OperationsMerger());
            // Model states are built from the repository data schema and the shared field factory.
            Register<IModelStateFactory>(() => new ModelStateFactory(Resolve<IConcurrentRepositoryDataSchema>(), Resolve<IFieldFactory>()));

            #endregion
        }
    }
}
