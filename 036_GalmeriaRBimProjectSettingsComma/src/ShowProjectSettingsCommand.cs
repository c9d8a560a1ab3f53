using System;
using Guard;
using Galmeria.RBim.RPlatform.Application;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.ProjectSettings.Command.Resources;

namespace Galmeria.RBim.ProjectSettings.Command
{
    /// <summary>
    /// Команда показа параметров проекта
    /// </summary>
    public sealed class ShowProjectSettingsCommand : ICommand
    {
        /// <inheritdoc />
        public CommandResult Invoke(ICommandData commandData)
        {
            // The window edits the loaded settings object in place; it is written back to the
            // document only when ShowDialog returns true, so any other way of closing returns
            // Cancelled and saves nothing.
            Guard.ThrowIf.Argument.IsNull(commandData, nameof(commandData));

            // Получение документа
            var revitDocument = commandData.Document;
            // Сервис работы с настройками
            var projectSettingsService = new ProjectSettingsService();
            // Загрузка настроек из хранилища данных проекта
            var projectSettings = projectSettingsService.Load(revitDocument);
            // Вызов окна настройки параметров
            var settingsWindow = new ProjectSettingsWindow(new ProjectSettingsViewModel(projectSettings));
            // Проверка, что пользователь подтвердил сохранение параметров
            if (settingsWindow.ShowDialog() != true)
                return CommandResult.Canceled;
            // Сохранение настроек
            projectSettingsService.Save(revitDocument, projectSettings);
            // Reached only after Save returns; if it throws, the exception leaves this method and
            // Success is not reported.
            return CommandResult.Succeeded;
        }

        /// <inheritdoc />
        public Guid Id => Guid.Parse("CEBA1D5C-6405-4C2F-9184-C6AA7E0C9CAD");

        /// <inheritdoc />
        public string Name => nameof(ShowProjectSettingsCommand);

        /// <inheritdoc />
        public string Text => Strings.Параметры;

        /// <inheritdoc />
        public string ToolTip => Strings.ПараметрыПроекта;
        /// <inheritdoc />
        public string Description => Strings.ПараметрыПроекта;
        /// <inheritdoc />
        public string HelpUrl => "http://help.example";
    }
}
