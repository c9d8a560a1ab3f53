using System;
using Galmeria.RBim.RPlatform.Application;

namespace Galmeria.RBim.ProjectSettings.Command
{
    /// <summary>
    /// Сервис загрузки и сохранения параметров проекта в хранилище информации о проекте
    /// </summary>
    public sealed class ProjectSettingsService : ProjectInformationExtensibleStorageService<ProjectSettings>
    {
        /// <summary>
        /// Fixed schema identifier; changing it would leave settings already saved unread.
        /// </summary>
        protected override Guid SchemaId => Guid.Parse("0B1E7C52-3F7A-4C5D-9E2B-6A2F8D41C7E3");
    }
}
