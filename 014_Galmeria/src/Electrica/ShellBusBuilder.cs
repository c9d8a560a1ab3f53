using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.ModuleBase;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Шина щита: фидеры щита, собранные по его портам (и по портам вложенных держателей фидеров,
    /// кроме их секционных фидеров). Вводной фидер питает по шине отходящие фидеры своего щита.
    /// </summary>
    public class ShellBusBuilder : CwComponent
    {
        /// <summary>
        /// Отходящие фидеры щита (в порядке его портов).
        /// </summary>
        public List<CaeFider> GetOutputFiders(IPortMaster shell)
        {
            List<CaeFider> fiders = new List<CaeFider>();
            if (shell == null) return fiders;
            foreach (CaeFider fider in GetBusFiders(shell))
            {
                if (fider.FiderType == FiderTypeEnum.OUTPUT_FIDER)
                    fiders.Add(fider);
            }
            return fiders;
        }

        /// <summary>
        /// Фидеры, которые вводной фидер питает по шине своего щита.
        /// </summary>
        /// <param name="isAlert">Выводить сообщения об ошибках</param>
        public List<IElSupplyObject> GetSupplyCalcObjects(bool isAlert, CaeFider inputFider)
        {
            List<IElSupplyObject> retVal = new List<IElSupplyObject>();
            IPortMaster shell = inputFider.MainOwner as IPortMaster;
            if (shell == null)
            {
                if (isAlert)
                    GalvaRio.Utils.MessageBox.Show(
                        string.Format("Вводной фидер \"{0}\" не установлен в щит: питаемые им группы не определены.", inputFider.TitleName),
                        "Ошибка подключения в сети", Galmeria.Utils.BvMessageBoxButton.OK, Galmeria.Utils.BvMessageBoxImage.Warning);
                return retVal;
            }
            foreach (CaeFider fider in GetOutputFiders(shell))
            {
                if (fider != inputFider)
                    retVal.Add(fider);
            }
            return retVal;
        }

        private static List<CaeFider> GetBusFiders(IPortMaster shell)
        {
            List<CaeFider> fiders = new List<CaeFider>();
            foreach (IPort port in shell.PortList)
            {
                AddBusFiders(port, fiders, true);
            }
            return fiders;
        }

        private static void AddBusFiders(IPort port, List<CaeFider> fiders, bool isOwnPort)
        {
            CaeFider fider = port as CaeFider;
            if (fider != null)
            {
                if ((isOwnPort || fider.FiderType != FiderTypeEnum.SECTION_FIDER) && !fiders.Contains(fider))
                    fiders.Add(fider);
                return;
            }
            IFiderMaster fiderMaster = port as IFiderMaster;
            if (fiderMaster == null) return;
            foreach (IPort item in fiderMaster.PortList)
            {
                AddBusFiders(item, fiders, false);
            }
        }
    }
}
