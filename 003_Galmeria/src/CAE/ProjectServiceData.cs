namespace Galmeria.CAE
{
    /// <summary>
    /// Данные о сервисах конкретного проекта.
    /// </summary>
    internal class ProjectServiceData
    {
        /// <summary>
        /// Сервис.
        /// </summary>
        public IAppProjectService ProjectService { get; set; }

        /// <summary>
        /// Глобальный путь к файлу настроек.
        /// </summary>
        public string GlobalPath { get; set; }

        /// <summary>
        /// Простое имя файла.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Только при подключении и отключении глобальных настроек сервиса.
        /// </summary>
        public bool OnlyGlobalSettings { get; set; }
    }
}
