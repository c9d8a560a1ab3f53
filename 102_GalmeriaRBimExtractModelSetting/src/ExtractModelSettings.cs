using System.Collections.Generic;
using Galmeria.RBim.ProjectSettings.ExtractModelSetting.Interfaces;

namespace Galmeria.RBim.ProjectSettings.ExtractModelSetting
{
    /// <summary>
    /// Настройки выгрузки модели, хранимые в параметрах проекта.
    /// </summary>
    public sealed class ExtractModelSettings : IExtractModelSettings
    {
        public SpatialElementType SpatialElementType { get; set; } = SpatialElementType.Room;

        public bool IncludeGraphicElements { get; set; } = true;

        /// <summary>
        /// Имена всех типов пространственных элементов для выбора.
        /// </summary>
        public IReadOnlyCollection<string> GetSpatialElementTypes() => SpatialElementTypeUtils.GetStrings();
    }
}
