using Galmeria.Collaboration.VCS;
using Galmeria.RepositoryCommands.Base;
using Galmeria.RepositoryCommands.VCS;

namespace Galmeria.Api.Repository.VCS
{
    /// <summary>
    /// Интерфейс фасада компонента vcs
    /// </summary>
    public interface IApiRepositoryVCSController
    {
        #region Методы вышестоящего api

        /// <summary>
        /// Команда checkout
        /// </summary>
        public bool Checkout(CommitId commitId);

        /// <summary>
        /// Команда Create Commit
        /// </summary>
        /// <param name="commitMessage">
        /// Сообщеиние коммита
        /// </param>
        public bool CreateCommit(string commitMessage);

        /// <summary>
        /// Создает коммит в новой ветке
        /// </summary>
        /// <param name="commitMessage">
        /// Сообщеиние коммита
        /// </param>
        /// <param name="newBranchName">
        /// Имя новой ветки
        /// </param>
        public bool CreateCommitInNewBranch(string commitMessage, string newBranchName);

        /// <summary>
        /// Команда pull
        /// </summary>
        /// <param name="output">
        /// Результат операции
        /// </param>
        /// <returns>
        /// Признак успешности операции
        /// </returns>
        public bool Pull(out VcsCommandResult output);

        /// <summary>
        /// Команда push
        /// </summary>
        /// <param name="output">
        /// Результат операции
        /// </param>
        /// <returns>
        /// Признак успешности операции
        /// </returns>
        public bool PushAll(out VcsCommandResult output);

        /// <summary>
        /// Команда push
        /// </summary>
        /// <param name="commitId">
        /// Id коммита, наборщ операций которого будет отправлен на удаленный сервер
        /// </param>
        /// <param name="output">
        /// Результат операции
        /// </param>
        /// <returns>
        /// Признак успешности операции
        /// </returns>
        public bool PushSelectedCommit(CommitId commitId, out VcsCommandResult output);

        /// <summary>
        /// Команда rename branch
        /// </summary>
        /// <param name="branchId">
        /// Ветка, для которой меняется имя
        /// </param>
        /// <param name="newName">
        /// Новое имя ветки
        /// </param>
        public bool RenameBranch(BranchId branchId, string newName);

        /// <summary>
        /// Команда set remote server
        /// </summary>
        /// <param name="createNewRemoteProject">
        /// Необходимость создать новый пустой проект на удаленном сервере
        /// </param>
        /// <param name="serverUrl">
        /// Путь на удаленный сервер
        /// </param>
        /// <param name="remoteProjectName">
        /// Имя проекта, который будет создан в случае, если createNewRemoteProject = true
        /// </param>
        /// <returns>
        /// Признак успешности операции
        /// </returns>
        public bool SetServerConfiguration(bool createNewRemoteProject, string serverUrl, string remoteProjectName);

        /// <summary>
        /// Команда strip
        /// </summary>
        /// <param name="commitId">
        /// Удаляемый коммит
        /// </param>
        /// <param name="output">
        /// Результат удаления
        /// </param>
        public bool Strip(CommitId commitId, out IFallibleCommandOutput<EmptyOutput> output);

        #endregion
    }
}
