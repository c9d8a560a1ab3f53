namespace Galmeria.RBim.RPlatform.General
{
    /// <summary>
    /// Встроенные ошибки ревита.
    /// </summary>
    public interface IBuiltInFailures
    {

        /// <summary>
        /// Размер семейства не соответствует действительности.
        /// </summary>
        IFailureDefinitionId InaccurateCurveBasedFamily { get; }

        /// <summary>
        /// Базовая плоскость семейства не соответствует действительности.
        /// </summary>
        IFailureDefinitionId InaccurateReferencePlane { get; }

        /// <summary>
        /// Дублирующие проблемные зоны.
        /// </summary>
        IFailureDefinitionId DuplicateInstances { get; }
    }
}
