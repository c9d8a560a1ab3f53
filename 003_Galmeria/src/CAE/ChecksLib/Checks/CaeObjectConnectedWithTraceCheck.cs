/*
 * Finds vertical trace objects on the plan that no trace reaches and can delete them. Check walks
 * every node of the net, skips schema objects and types marked with
 * NotConnectedWithTraceCheckAttribute, and asks the graph iterator for each vertical trace
 * object's main node; a null result becomes an error carrying that object. AutoRepair takes one
 * such error, asks for confirmation, and removes the object from the drawing and from the net.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Common.Nets;
using Galmeria.CAE;
using Galmeria.CAE.ChecksLib.Checks;
using Galmeria.Utils;

namespace Galmeria.CAE.ChecksLib.Checks
{
    public class CaeObjectConnectedWithTraceCheck: CaeBaseCheck, IAutoRepairCheck
    {
        public CaeObjectConnectedWithTraceCheck()
        {
            Text = "Наличие подходящих к объекту трасс";
            _nameOfCheck = "Проверка наличия трасс, подключенных к объекту";
        }

        protected override void Check()
        {
            // Without a net set through SetStartData there is nothing to check.
            if (_acadNet == null)
                return;
            
            foreach (Galmeria.Common.Nets.INode n in _acadNet.Nodes)
            {
                if (n is ISchemaObject) // проверка будет только для объектов на плане
                    continue;

                // Only attributes declared on the node's own class count; passing false ignores
                // ones inherited from a base class.
                if(CheckOnAttribute(n.GetType())) // проверка на атрибут
                    continue;

                var vto = n as AcadVerticalTraceObject;
                if (vto != null)
                {
                    // A null id means no main node is connected to the object, which is reported
                    // as an error.
                    GlobalId connectedLineBoxArr =
                        AcadServices.GraphIterator.getMainObjectNode(vto.AcId);

                    if (!connectedLineBoxArr.IsNull)
                        CountSuccObject++;
                    else
                    {
                        CaeCheckErrorObj errObj = 
                            new CaeCheckErrorObj("К объекту не подходит ни одна трасса: " + n.ToString());
                        errObj.AddErrorObj(vto);
                        ErrorList.Add(errObj);
                        CountErrorObject++;
                    }

                    continue;
                }
            }
        }

        private bool CheckOnAttribute(Type objectType)
        {
            // проверка класса на атрибут
            if (objectType.GetCustomAttributes(typeof(NotConnectedWithTraceCheckAttribute), false).Length == 0)
                return false;

            return true;
        }
        #region IAutoRepairCheck Members

        /// <summary>
        /// errorObj is expected to be a CaeCheckErrorObj from this check's ErrorList; declining the
        /// prompt leaves everything unchanged.
        /// </summary>
        public void AutoRepair(object errorObj)
        {
            if (GalvaRio.Utils.MessageBox.Show("Вы действительно хотите удалить объект с плана?",
                "Подтверждение удаления объекта", BvMessageBoxButton.YesNo, BvMessageBoxImage.Warning) != BvDialogResult.Yes)
                return;

            CaeCheckErrorObj caeCheckErrorObj = (errorObj as CaeCheckErrorObj);
            // The error leaves the list before the null test; removing null simply finds nothing.
            ErrorList.Remove(caeCheckErrorObj);
            if (caeCheckErrorObj == null)
                return;
            caeCheckErrorObj.IsNotRepaired = false;
            if (caeCheckErrorObj.ErrorObject.Count == 0)
                return;

            AcadVerticalTraceObject errVT = caeCheckErrorObj.ErrorObject[0] as AcadVerticalTraceObject;
            if (errVT == null)
                return;

            // The object is deleted, then its node is dropped from the net and the net's modified
            // objects are saved.
            errVT.Delete();
            errVT.Net.RemoveNetNode(errVT);
            errVT.Net.SaveMeModifiedObjects();
        }
        #endregion
    }
}
