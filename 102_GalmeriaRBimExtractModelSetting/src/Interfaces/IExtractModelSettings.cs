namespace Galmeria.RBim.ProjectSettings.ExtractModelSetting.Interfaces
{
    /// <summary>
    /// Настройки выгрузки модели: какие пространственные элементы и выгружать ли объекты с графикой.
    /// </summary>
    public interface IExtractModelSettings
    {
        SpatialElementType SpatialElementType { get; }

        bool IncludeGraphicElements { get; }
    }
}
