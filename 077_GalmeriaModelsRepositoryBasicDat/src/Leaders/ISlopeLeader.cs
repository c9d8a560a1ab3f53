using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.Leaders
{
    /// <summary>
    /// Выносной элемент - уклон.
    /// </summary>
    [PredefinedFamily("{4E32BEA4-2B50-4054-9944-37558A37D256}", nameof(SlopeLeader))]
    [FacadeComparer(typeof(SlopeLeaderEqualityComparer))]
    public interface ISlopeLeader: ILeaderBase, ISingleFamilyFacade
    {
        #region Свойства относящиеся только к SlopeLeader.

        /// <summary>
        /// Текст выносного элемента - уклон.
        /// </summary>
        [FamilyProperty(nameof(SlopeLeaderText), nameof(Text), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        string Text { get; }
        #endregion
    }
}
