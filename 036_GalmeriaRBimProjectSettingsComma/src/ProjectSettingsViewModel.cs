/*
 * Adapts a ProjectSettings object for WPF data binding. Every property reads from and writes
 * straight into the wrapped settings and their ExtractModelSettings, so edits change the caller's
 * instance in place. Each setter writes first and then raises PropertyChanged with the property's
 * name. The spatial element type crosses the binding as a string, converted both ways by
 * SpatialElementTypeUtils.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Runtime.CompilerServices;
using Guard;
using Galmeria.RBim.ProjectSettings.ExtractModelSetting;

namespace Galmeria.RBim.ProjectSettings.Command
{
    /// <summary>
    /// Вью модель настройки проекта
    /// </summary>
    public sealed class ProjectSettingsViewModel : INotifyPropertyChanged
    {

        private readonly ProjectSettings _projectSettings;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        /// <param name="projectSettings">Настройки проекта</param>
        public ProjectSettingsViewModel(ProjectSettings projectSettings)
        {
            Guard.ThrowIf.Argument.IsNull(projectSettings, nameof(projectSettings));

            _projectSettings = projectSettings;
            // Filled once here, so the collection is never refreshed afterwards and raises no
            // change notification.
            SpatialElementTypes = _projectSettings.ExtractModelSettings.GetSpatialElementTypes();
        }

        /// <summary>
        /// Свойство для указания пути к папке с частными семействами для проекта
        /// </summary>
        public string FamiliesFolder
        {
            get => _projectSettings.PathToFamiliesFolder;
            set
            {
                _projectSettings.PathToFamiliesFolder = value;
                // This notifies even when the new value equals the old one, because no comparison
                // is made.
                OnPropertyChanged(nameof(FamiliesFolder));
            }
        }

        /// <summary>
        /// Свойство для получения типов пространственных элементов
        /// </summary>
        public IReadOnlyCollection<string> SpatialElementTypes { get; }

        /// <summary>
        /// Свойство получения типа выбранного элемента
        /// </summary>
        public string SelectedSpatialElementType
        {
            // Converts the stored type to a string so it can match an entry of
            // SpatialElementTypes.
            get => SpatialElementTypeUtils.GetString(_projectSettings.ExtractModelSettings.SpatialElementType);
            set
            {
                SetSpatialElementType(value);
                OnPropertyChanged(nameof(SelectedSpatialElementType));
            }
        }

        private void SetSpatialElementType(string spatialElementType)
        {
            // The string from the view goes back through SpatialElementTypeUtils, so the stored
            // value is whatever GetTypeByString returns for it.
            _projectSettings.ExtractModelSettings.SpatialElementType = SpatialElementTypeUtils.GetTypeByString(spatialElementType);
        }

        /// <summary>
        /// Свойство выгрузки объектов с графикой
        /// </summary>
        public bool IncludeGraphicElements
        {
            get =>_projectSettings.ExtractModelSettings.IncludeGraphicElements;
            set
            {
                _projectSettings.ExtractModelSettings.IncludeGraphicElements = value;
                OnPropertyChanged(nameof(IncludeGraphicElements));
            }
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers, the null-conditional call does nothing. Callers pass names
            // explicitly, so the CallerMemberName default is not relied on.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
