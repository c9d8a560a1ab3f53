using Galmeria.RBim.ProjectSettings.ExtractModelSetting;

namespace Galmeria.RBim.ProjectSettings.Command
{
    /// <summary>
    /// Параметры проекта, хранимые в информации о проекте
    /// </summary>
    public sealed class ProjectSettings
    {
        /// <summary>
        /// Путь к папке с частными семействами для проекта
        /// </summary>
        public string PathToFamiliesFolder { get; set; }

        /// <summary>
        /// Настройки выгрузки модели
        /// </summary>
        public ExtractModelSettings ExtractModelSettings { get; set; } = new ExtractModelSettings();
    }
}
