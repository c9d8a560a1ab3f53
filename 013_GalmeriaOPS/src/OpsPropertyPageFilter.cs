using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.CAE.AttacherComponent;
using Galmeria.Electrica;
using Galmeria.ModuleBase;
using Galmeria.OPS.Box;
using Galmeria.SCS;
using Galmeria.Studio.Tree;

namespace Galmeria.OPS
{
    /// <summary>
    /// Предоставляет страницы подключения на вкладке свойств
    /// </summary>
    public class OpsPropertyPageFilter: CwComponent
    {
        
        /// <summary>
        /// Инициализирует работу
        /// </summary>
        /// <returns></returns>
        public override int initialize()
        {
            // задаем полю RedundantFilter ссылку на метод PropGridTreeFilter данного объекта
            // Подключением страниц управляет единый статический класс.
            // Без него мы не сможем подключить наши страницы.
            CaeModule.PropGrid.RedundantFilter = PropGridTreeFilter;
            // The connect wizard gets the same CheckObject rule as the property grid, so a page
            // hidden in one view is also hidden in the other.
            CaeModule.DeviceConnecting.SetTreeFilter(ConnectWizardTreeFilter);
            

            // Both filters are set before the base initialization runs; they are static hooks, so
            // any later component that sets them replaces these.
            return base.initialize();
        }

        /// <summary>
        /// PropGridTreeFilter
        /// Функция сравнивает объект
        /// возвращает true если ноду следует оставить, иначе false
        /// Нужна для того что бы на вкладке свойства
        /// подключались только разрешенные страницы с подключением.
        /// </summary>
        /// <param name="item">объект</param>
        /// <returns>bool</returns>
        public bool PropGridTreeFilter(IItem item)
        {
            // Anything that is not a container of a CAD object is kept; the filter only hides
            // connection pages it recognises.
            var container = item as ItemContainer;
            if (container == null)
            {
                return true;
            }
            var acObj = container.ContainerOwner as AcadObject;
            if (acObj == null)
            {
                return true;
            }
            // True keeps the node and false removes it from the property tree.
            return CheckObject(acObj);
        }

        /// <summary>
        /// Фильтр дерева мастера подключения.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool ConnectWizardTreeFilter(IItem item)
        {
           // Only tree nodes that carry a real CAD object are filtered; every other node stays in
           // the wizard.
           if(item is NodeBase nodeBase)
                return CheckObject(nodeBase.RealObj);
            
            return true;
        }

        /// <summary>
        /// Вспомогательная функция фильтров. Задает фильтр для объектов.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool CheckObject(AcadObject obj)
        {
            // Null means nothing to judge, so the node is kept rather than hidden.
            if (obj == null)
            {
                return true;
            }
            // Feeder, section and cable slave objects and box links never get a page of their own
            // here.
            if (obj is ElFiderSlave)
            {
                return false;
            }
            if (obj is ElSectionSlave)
            {
                return false;
            }
            if (obj is ScsCableOut)
            {
                return false;
            }
            if (obj is ScsCableSlave)
            {
                return false;
            }
            if (obj is OpsBoxLink)
            {
                return false;
            }

            // Slot sockets are hidden by default and shown only for the owner types listed below.
            if (obj is OpsSlotSocket)
            {
                var slave = obj as OpsSlotSocket;
               
                if (slave.ParentObject is OpsShortCircuitProtectionDevice)
                {
                    // For a short-circuit protection device only its output sockets are shown.
                    if (slave.IsInput)
                    {
                        return false;
                    }
                    else
                        return true;
                }
                if (slave.ParentObject is OpsControlDevice)
                {
                  return true; 

                }
                 
                if (slave.ParentObject is OpsController)
                {
                    return true;

                }

                if (slave.ParentObject is OpsExecutiveDevice)
                {
                    return true;

                }

                if (slave.ParentObject is OpsNotifier)
                {
                    return true; 
                }
                if (slave.ParentObject is OpsReservePowerSupply)
                {
                    return true;
                }
                // This branch and those after it test obj.ParentObject, the same object as
                // slave.ParentObject.
                if (obj.ParentObject is OpsControlAndOperationDevice)
                {
                    // A control-and-operation device shows only its output sockets, as the
                    // protection device does.
                    return !slave.IsInput;
                }
                
                if (obj.ParentObject is OpsVideoDevice)
                {
                    return true;
                }
                if (obj.ParentObject is ScsPanel)
                {
                    return true;
                }
                if (obj.ParentObject is OpsAnnunciator)
                {
                    return true;
                }
                if (obj.ParentObject is OpsSecurityCamera)
                {
                    return true;
                }
                // A socket whose owner is none of the listed types stays hidden.
                return false;
            }

            // Every other object type is kept.
            return true;
        }
    }

}
