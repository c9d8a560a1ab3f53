using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.Leaders
{
    /// <summary>
    /// Базовый интерфейс для выносок.
    /// </summary>
    public interface ILeaderBase: IDrawable, IViewDocumentFamily
    {
        #region Общие свойства.

        /// <summary>
        /// Высота первого текста.
        /// </summary>
        [FamilyProperty("LeaderTextHeight", nameof(TextHeight), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        Length TextHeight { get; }

        /// <summary>
        /// Отступ вокруг текста. Сюда же входит отступ линии выноски.
        /// </summary>
        [FamilyProperty("LeaderIndentAroundText", nameof(IndentAroundText), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        Distance IndentAroundText { get; }

        /// <summary>
        /// Между текстом и фоном - кадр.
        /// </summary>
        [FamilyProperty("LeaderHasFrame", nameof(HasFrame), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        bool HasFrame { get; }

        /// <summary>
        /// Фон, закрывающий то, что просвечивает под текстом.
        /// </summary>
        [FamilyProperty(nameof(HideBackground), nameof(HideBackground), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        Wipeout HideBackground { get; }

        /// <summary>
        /// Может ли вносной элемент иметь линию выноски.
        /// Наконечник должен быть задан (то есть не должен быть None).
        /// </summary>
        [FamilyProperty("LeaderHasExtensionLine", nameof(HasExtensionLine), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        bool HasExtensionLine { get; }

        /// <summary>
        /// Способ выноски линии выноски.
        /// </summary>
        [FamilyProperty("LeaderExtensionLineType", nameof(ExtensionLineType), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        LeaderExtensionLineType ExtensionLineType { get; }

        /// <summary>
        /// Задание отображения вносного элемента как выноска или вхолостую.
        /// </summary>
        [FamilyProperty("LeaderDisplayMode", nameof(DisplayMode), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        LeaderDisplayMode DisplayMode { get; }

        /// <summary>
        /// Из-под какого угла будет выходить линия выноски.
        /// </summary>
        [FamilyProperty(nameof(PositionBindingKind), nameof(Resources.Strings.LeaderPositionBindingKind), nameof(Leader), PropertyEditMode.NameReader, lockState: LockState.Locked)]
        LeaderPositionBindingKind PositionBindingKind { get; }

        /// <summary>
        /// Положение относительно указанной точки.
        /// </summary>
        [FamilyProperty(nameof(LeaderPosition), nameof(LeaderPosition), nameof(Leader), lockState: LockState.Locked)]
        Position2D Position { get; }

        /// <summary>
        /// Где заканчивается линия выноски (конец углового размера на каком-то угле). Где нет линии выноски - там вместо нее.
        /// </summary>
        [FamilyProperty(nameof(LeaderExtensionLinePosition), nameof(ExtensionLinePosition), nameof(Leader), lockState: LockState.Locked)]
        Position2D ExtensionLinePosition { get; }

        /// <summary>
        /// Высота одного уровня.
        /// </summary>
        [FamilyProperty(nameof(LeaderPositionHeight), nameof(LeaderPositionHeight), nameof(Leader), lockState: LockState.Locked)]
        Meter PositionHeight { get; }

        /// <summary>
        /// Знак выносного текста относится к конкретному бимолекуле.
        /// </summary>
        [PropertySerializedType(typeof(InstanceId))]
        [FamilyProperty(nameof(IdOfBoundProductInstance), nameof(IdOfBoundProductInstance), nameof(Leader), lockState: LockState.Locked)]
        ProductInstanceId IdOfBoundProductInstance { get; }
        #endregion
    }
}
