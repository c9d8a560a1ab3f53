using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Electrica;

namespace Galmeria.CAE
{
    /// <summary>
    /// Распределительный щит: его порты - вводные, отходящие и секционные фидеры (CaeFider);
    /// вводные фидеры питают по шине щита отходящие. Главный щит питается от системы, сопротивления
    /// которой до щита (Ом) задаются на нем.
    /// </summary>
    public class CaeShell : AcadNode, IFidersShell, IPortMaster
    {
        /// <summary>
        /// Полное сопротивление петли фаза-нуль системы до щита
        /// </summary>
        [UgoProperty]
        public double SystemZnull { get; set; }

        /// <summary>
        /// Активное сопротивление прямой последовательности системы до щита
        /// </summary>
        [UgoProperty]
        public double SystemR { get; set; }

        /// <summary>
        /// Индуктивное сопротивление прямой последовательности системы до щита
        /// </summary>
        [UgoProperty]
        public double SystemX { get; set; }

        /// <summary>
        /// Активное сопротивление нулевой последовательности системы до щита
        /// </summary>
        [UgoProperty]
        public double SystemR0 { get; set; }

        /// <summary>
        /// Индуктивное сопротивление нулевой последовательности системы до щита
        /// </summary>
        [UgoProperty]
        public double SystemX0 { get; set; }

        #region IFidersShell

        public bool IsMainShell
        {
            get { return true; }
        }

        public bool IsSubBoard
        {
            get { return false; }
        }

        /// <summary>
        /// Фидеры нумеруются по порядку, отдельно по типам; вводные - с префиксом.
        /// </summary>
        public void RenumberGroups(string prefix)
        {
            int outputNumber = 0;
            int sectionNumber = 0;
            int inputNumber = 0;
            foreach (CaeFider fider in AllFiders)
            {
                switch (fider.FiderType)
                {
                    case FiderTypeEnum.OUTPUT_FIDER:
                        outputNumber++;
                        fider.GroupNumber = outputNumber.ToString();
                        break;
                    case FiderTypeEnum.INPUT_FIDER:
                        inputNumber++;
                        fider.GroupNumber = prefix + inputNumber;
                        break;
                    case FiderTypeEnum.SECTION_FIDER:
                        sectionNumber++;
                        fider.GroupNumber = sectionNumber.ToString();
                        break;
                }
            }
        }

        public List<IPort> ShellFilling
        {
            get { return PortList; }
        }

        public List<CaeFider> InputFiders
        {
            get { return GetFiders(FiderTypeEnum.INPUT_FIDER); }
        }

        public List<CaeFider> AllFiders
        {
            get { return GetChildren<CaeFider>(typeof(CaeFider)); }
        }

        public List<CaeFider> OutFiders
        {
            get { return GetFiders(FiderTypeEnum.OUTPUT_FIDER); }
        }

        /// <summary>
        /// Щит питается от системы без кабеля: потери напряжения до вводного автомата нет.
        /// </summary>
        public double GetUpWireDeltaU(CaeFider inFider)
        {
            return 0;
        }

        public void GetUpperSystemR(out double system_Rkz_up_Full, out double system_Rkz_up, out double system_Xkz_up,
            out double system_Rkz_up_0, out double system_Xkz_up_0)
        {
            system_Rkz_up_Full = SystemZnull;
            system_Rkz_up = SystemR;
            system_Xkz_up = SystemX;
            system_Rkz_up_0 = SystemR0;
            system_Xkz_up_0 = SystemX0;
        }

        #endregion

        #region IPortMaster

        public List<IPort> PortList
        {
            get { return GetChildren<IPort>(typeof(CaeFider)); }
        }

        public bool IsDictate
        {
            get { return false; }
        }

        public bool IsPortExpandable
        {
            get { return true; }
        }

        #endregion

        private List<CaeFider> GetFiders(FiderTypeEnum fiderType)
        {
            List<CaeFider> fiders = new List<CaeFider>();
            foreach (CaeFider fider in AllFiders)
            {
                if (fider.FiderType == fiderType)
                    fiders.Add(fider);
            }
            return fiders;
        }
    }
}
