using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Acad;

namespace Galmeria.Electrica
{
    [Reflection.Enum(
        FiderTypeEnum.INPUT_FIDER, "Вводной",
        FiderTypeEnum.OUTPUT_FIDER, "Отходящий",
        FiderTypeEnum.SECTION_FIDER, "Секционный"
        )]
    public enum FiderTypeEnum
    {
        /// <summary>
        /// Values start at 1, so a default of 0 matches no feeder type: it is neither input,
        /// outgoing nor section.
        /// </summary>
        INPUT_FIDER = 1,
        OUTPUT_FIDER = 2,
        SECTION_FIDER = 3
    }

    /// <summary>
    /// Интерфейс фидера
    /// </summary>
    public interface IFiderObject
    {
        CaeFider GetFider();
    }

    public interface IFiderBus
    {
        void RenumberShellGroups();
    }

    public interface ICaeSubFiderObjects
    {
        /// <summary>
        /// Fiders and FiderObjects are separate lists; this contract ties neither their order nor
        /// their length together.
        /// </summary>
        List<CaeFider> Fiders { get; }
        List<IFiderObject> FiderObjects { get; }
    }

    /// <summary>
    /// Фабрика оберток фидеров
    /// </summary>
    public interface IEtFiderWrapperFactory
    {
        CaeConnGroupFiderWrapper CreateFiderWrapper(CaeFider fider);
    }

    /// <summary>
    /// Потребитель, запитанный от фидеров
    /// </summary>
    public interface ISubFidersConsumerObject
    {
        PhaseCountEnum PhaseCount { get; }
        double DownVoltage { get; }
    }

    /// <summary>
    /// Интерфейк фидерного щита
    /// </summary>
    public interface IFidersShell: ICaeShell
    {
        /// <summary>
        /// Является ли текущий щит - главным
        /// </summary>
        bool IsMainShell { get; }

        /// <summary>
        /// Является ли текущий щит - подщитом
        /// </summary>
        bool IsSubBoard { get; }

        /// <summary>
        /// The caller supplies the prefix, unlike IFiderBus.RenumberShellGroups, which takes no
        /// arguments.
        /// </summary>
        void RenumberGroups(string prefix);

        /// <summary>
        /// Получить наполнение щита
        /// </summary>
        List<IPort> ShellFilling { get; }

        /// <summary>
        /// Получить список вводных фидеров
        /// </summary>
        List<CaeFider> InputFiders { get; }

        /// <summary>
        /// Получить список входящие и отходящие фидеры
        /// </summary>
        List<CaeFider> AllFiders { get; }

        /// <summary>
        /// Получить список отходящих фидеров
        /// </summary>
        List<CaeFider> OutFiders { get; }

        /// <summary>
        /// Получить потерю напряжения до автомата ввода
        /// </summary>
        double GetUpWireDeltaU(CaeFider inFider);

        /// <summary>
        /// Получить верхние параметры сопротивлений на данном листе
        /// </summary>
        void GetUpperSystemR(out double system_Rkz_up_Full, out double system_Rkz_up, out double system_Xkz_up,
            out double system_Rkz_up_0, out double system_Xkz_up_0);
    }

    /// <summary>
    /// Интерфейс для кабельных групп.
    /// </summary>
    public interface IGroupNetConsumers
    {
        /// <summary>
        /// Two separate voltage drops are kept; this contract derives neither from the other.
        /// </summary>
        double UpperDeltaU { get; set; }
        double FiderDeltaU { get; set; }
    }

}
