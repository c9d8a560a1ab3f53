/*
 * Exposes version-control operations on one repository as methods that return a success flag. The
 * constructor builds one handler per operation, all bound to the same repository. Each method
 * checks its arguments, wraps them in a command object and passes it to the matching handler's
 * TryHandle, whose result it returns. Pull, PushAll, PushSelectedCommit and Strip pass the handler
 * output back to the caller; the other methods drop it, so their callers see only success or
 * failure.
 */
using System.ComponentModel;
using Galmeria.Collaboration.VCS;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.ModelsRepository;
using Galmeria.RepositoryCommands.Base;
using Galmeria.RepositoryCommands.VCS;
using Galmeria.RepositoryCommands.VCS.Handlers;
using Guard;

namespace Galmeria.Api.Repository.VCS
{
    /// <summary>
    /// Tells localization tooling that the strings in this class, such as the guard parameter
    /// names, are not to be translated.
    /// </summary>
    [Localizable(false)]
    internal sealed class ApiRepositoryVCSController : IApiRepositoryVCSController
    {
        /// <summary>
        /// Each handler is created once in the constructor and reused for every call made on this
        /// controller.
        /// </summary>
        private readonly ConcurrentCheckoutCommandHandler _checkoutHandler;
        private readonly ConcurrentCreateCommitCommandHandler _commitHandler;
        private readonly ConcurrentCreateCommitInNewBranchCommandHandler _commitInNewBranchHandler;
        private readonly ConcurrentPullCommandHandler _pullHandler;
        private readonly ConcurrentPushAllCommandHandler _pushAllHandler;
        private readonly ConcurrentPushSelectedCommitCommandHandler _pushSelectedCommitHandler;
        private readonly ConcurrentSetServerConfigurationCommandHandler _setServerConfigurationHandler;
        private readonly ConcurrentRenameBranchCommandHandler _renameBranchHandler;
        private readonly ConcurrentStripCommandHandler _stripHandler;

        public ApiRepositoryVCSController(IConcurrentRepository repository)
        {
            // The null check runs before any handler is built, so no handler ever holds a null
            // repository.
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

            _checkoutHandler = new ConcurrentCheckoutCommandHandler(repository);
            _commitHandler = new ConcurrentCreateCommitCommandHandler(repository);
            _commitInNewBranchHandler = new ConcurrentCreateCommitInNewBranchCommandHandler(repository);
            _pullHandler = new ConcurrentPullCommandHandler(repository);
            _pushAllHandler = new ConcurrentPushAllCommandHandler(repository);
            _pushSelectedCommitHandler = new ConcurrentPushSelectedCommitCommandHandler(repository);
            _setServerConfigurationHandler = new ConcurrentSetServerConfigurationCommandHandler(repository);
            _renameBranchHandler = new ConcurrentRenameBranchCommandHandler(repository);
            _stripHandler = new ConcurrentStripCommandHandler(repository);
        }

        public bool Checkout(CommitId commitId)
        {
            Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));

            var command = new CheckoutCommand(commitId);
            // The handler output is discarded; only the success flag reaches the caller.
            return _checkoutHandler.TryHandle(command, out var output);
        }

        public bool CreateCommit(string commitMessage)
        {
            Guard.ThrowIf.Argument.IsNull(commitMessage, nameof(commitMessage));

            var command = new CreateCommitCommand(commitMessage);
            return _commitHandler.TryHandle(command, out var output);
        }

        public bool CreateCommitInNewBranch(string commitMessage, string newBranchName)
        {
            // newBranchName is checked before commitMessage, so when both are null the exception
            // names newBranchName.
            Guard.ThrowIf.Argument.IsNull(newBranchName, nameof(newBranchName));
            Guard.ThrowIf.Argument.IsNull(commitMessage, nameof(commitMessage));

            var command = new CreateCommitInNewBranchCommand(commitMessage, newBranchName);
            return _commitInNewBranchHandler.TryHandle(command, out var output);
        }

        /// <summary>
        /// Takes no arguments to check; the handler fills the caller's VcsCommandResult directly.
        /// </summary>
        public bool Pull(out VcsCommandResult output)
        {
            var command = new PullCommand();
            return _pullHandler.TryHandle(command, out output);
        }

        public bool PushAll(out VcsCommandResult output)
        {
            var command = new PushAllCommand();
            return _pushAllHandler.TryHandle(command, out output);
        }

        public bool PushSelectedCommit(CommitId commitId, out VcsCommandResult output)
        {
            Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));

            var command = new PushSelectedCommitCommand(commitId);
            return _pushSelectedCommitHandler.TryHandle(command, out output);
        }

        public bool RenameBranch(BranchId branchId, string newName)
        {
            Guard.ThrowIf.Argument.IsNull(branchId, nameof(branchId));
            Guard.ThrowIf.Argument.IsNull(newName, nameof(newName));

            var command = new RenameBranchCommand(branchId, newName);
            return _renameBranchHandler.TryHandle(command, out var output);
        }

        public bool SetServerConfiguration(bool createNewRemoteProject, string serverUrl, string remoteProjectName)
        {
            // remoteProjectName is checked before serverUrl; the createNewRemoteProject flag
            // passes through unchecked.
            Guard.ThrowIf.Argument.IsNull(remoteProjectName, nameof(remoteProjectName));
            Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));

            // The three settings are bundled into one configuration object that the command
            // carries to the handler.
            var collaborationProject = new CollaborationProjectConfiguration(createNewRemoteProject, serverUrl, remoteProjectName);
            var command = new SetServerConfigurationCommand(collaborationProject);
            return _setServerConfigurationHandler.TryHandle(command, out var output);
        }

        /// <summary>
        /// Unlike the other methods that return output, Strip yields an IFallibleCommandOutput of
        /// EmptyOutput rather than a VcsCommandResult.
        /// </summary>
        public bool Strip(CommitId commitId, out IFallibleCommandOutput<EmptyOutput> output)
        {
            Guard.ThrowIf.Argument.IsNull(commitId, nameof(commitId));

            var command = new StripCommand(commitId);
            return _stripHandler.TryHandle(command, out output);
        }
    }
}
