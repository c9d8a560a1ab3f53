using Galmeria.ModelsRepository.BasicData.FacadeComparers;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.Enums;
using static Galmeria.ModelsRepository.BasicData.Resources.Strings;

namespace Galmeria.ModelsRepository.BasicData.Leaders
{
    /// <summary>
    /// Выносной элемент, состоящий из нескольких однострочных текстов или из дроби. Не может иметь кадр.
    /// </summary>
    [PredefinedFamily("{D0AA6EE9-775F-4ED7-B56D-EB249AE500BB}", nameof(Leader))] 
    [FacadeComparer(typeof(SimpleLeaderEqualityComparer))]
    public interface ISimpleLeader : ILeaderBase, ISingleFamilyFacade
    {
        #region Свойства относящиеся только к SimpleLeader.

        /// <summary>
        /// Текст числителя. Если дроби нет - то тут просто один текст по центру.
        /// </summary>
        [FamilyProperty(nameof(LeaderNumeratorText), nameof(NumeratorText), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        string NumeratorText { get; }

        /// <summary>
        /// Текст знаменателя. Пусто - если дроби нет.
        /// </summary>
        [FamilyProperty(nameof(LeaderDenominatorText), nameof(DenominatorText), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        string DenominatorText { get; }

        /// <summary>
        /// Текст перед числителем.
        /// </summary>
        [FamilyProperty(nameof(LeaderFrontText), nameof(PrefixText), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        string PrefixText { get; }


        /// <summary>
        /// Текст после знаменателя.
        /// </summary>
        [FamilyProperty(nameof(LeaderBackText), nameof(SuffixText), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        string SuffixText { get; }


        /// <summary>
        /// Часть дроби - тонкая линия, а если не дробь - нижнее подчеркивание текста.
        /// </summary>
        [FamilyProperty(nameof(LeaderHasDividingLine), nameof(HasDividingLine), nameof(Leader), PropertyEditMode.Expression, lockState: LockState.Locked)]
        bool HasDividingLine { get; }
        #endregion
    }
}
