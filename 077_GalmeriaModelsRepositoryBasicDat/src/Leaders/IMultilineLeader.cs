using Galmeria.CommonValueObjects;
using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.Leaders
{
    /// <summary>
    /// Многострочная выноска.
    /// </summary>
    [PredefinedFamily("{AB8E9F33-BF7D-4DE0-AE4A-95300B28A81D}", nameof(MultilineLeader))]
    [FacadeComparer(typeof(MultilineLeaderEqualityComparer))]
    public interface IMultilineLeader: ILeaderBase, ISingleFamilyFacade
    {
        #region Свойства относящиеся только к MultilineLeader.

        /// <summary>
        /// Многострочный текст.
        /// </summary>
        [FamilyProperty(nameof(MultilineLeaderText), nameof(Text), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        MultilineString Text { get; }

        /// <summary>
        /// Между строками текста - ступеньки.
        /// </summary>
        [FamilyProperty(nameof(MultilineLeaderHasLedges), nameof(HasLedges), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        bool HasLedges { get; }

        /// <summary>
        /// Точка привязки многострочного текста к линии выноски.
        /// </summary>
        [FamilyProperty(nameof(MultilineLeaderAttachmentPoint), nameof(AttachmentPoint), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        LeaderAttachmentPoint AttachmentPoint { get; }

        #endregion
    }
}
