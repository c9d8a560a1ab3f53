namespace Galmeria.Studio.Commands
{
    /// <summary>
    /// Класс - абстрактная команда работы с проектами
    /// </summary>
    public abstract class ProjectCommand : Core.ICommand
    {
        /// <summary>
        /// Выполнение команды
        /// </summary>
        public abstract void Do();

        /// <summary>
        /// Поддерживается ли команда
        /// </summary>
        public bool Supported { get { return true; } }

        /// <summary>
        /// Доступна ли команда для использования
        /// </summary>
        public virtual bool Enabled { get { return true; } }

        /// <summary>
        /// Цель команды
        /// </summary>
        public virtual object Target { get { return null; } set { } }
    }
}
