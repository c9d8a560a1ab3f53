/*
 * Links objects into a chain where each object's ScsCableOut holds slave references to the next
 * object's ScsCableSlave, and lets the user build, show, remove or break such chains. activate
 * registers the three adapter entry points. BuildTrain links the selected objects in order.
 * HeadOut climbs master links back to the first object, and HighLightConsumers walks forward
 * through slave links to mark every object reached. The build, remove and destroy paths change
 * components in an AcadNet and then call SaveMeModifiedObjects on it. DestroyTrain lets the user
 * pick objects on the current sheet to unlink.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.SCS;
using Galmeria.Common.Nets;
using static GalvaRio.Utils;


namespace Galmeria.Electrica
{
    public class ElBuildTrainService : CwComponent
    {
        public override int activate()
        {
            // The adapter delegates are assigned before base.activate runs, so the three commands
            // are routed here once activation completes.
            ElBuildTrainAdapter.TrainBuilder = BuildTrain;
            ElBuildTrainAdapter.ShowTrain = ShowTrain;
            ElBuildTrainAdapter.RemoveTrain = RemoveTrain;
            return base.activate();
        }
        #region Implementation
        /// <summary>
        /// The adapter's arguments are ignored; the user is asked for a fresh selection instead.
        /// </summary>
        public void BuildTrain(WiseObjectType objType, String cmdName, GlobalId[] objIds)
        {
            BuildTrain();
        }
        public void ShowTrain(WiseObjectType objType, String cmdName, GlobalId[] objIds)
        {
            // Only a single picked object is handled; any other count returns without a message.
            if (objIds.Length != 1)
                return;

            AcadNet net = AcadNet.NewNet();
            AcadObject trainObject = net.OpenObject(objIds[0]);
            // HeadOut returns null for an unlinked object, and also when the head's out has no
            // slaves, so a lone object is not shown.
            ScsCableOut headOut = HeadOut(trainObject); 
            if (headOut == null)
                return;

            ConnectHighlightInfo connectInfo  = new ConnectHighlightInfo();
            // Highlighting starts at the head's owner, so the whole chain is marked, not just the
            // part after the picked object.
            this.HighLightConsumers(headOut.MainAcadNodeOwner as AcadObject, connectInfo);

            CaeModule.HighlightService.HightlightStructure(connectInfo);
            CaeModule.HighlightService.ResetWithResponse("\nДля продолжения нажмите [Enter]:");
        }
        public void RemoveTrain(WiseObjectType objType, String cmdName, GlobalId[] objIds)
        {
            if (objIds.Length != 1)
                return;

            AcadNet net = AcadNet.NewNet();
            AcadObject trainObject = net.OpenObject(objIds[0]);
            ScsCableOut headOut = HeadOut(trainObject); 
            if (headOut == null)
                return;
            
            List<ScsCableOut> trainSeq = new List<ScsCableOut>();

            // Walks forward from the head. Each step takes the first slave reference whose
            // RefObject has a parent and moves to that parent's ScsCableOut. The loop stops on a
            // repeated out (a ring), on an out with no slaves, or when the parent has no out. If
            // no slave reference has a parent, headOut is unchanged and the next pass stops on the
            // Contains check.
            while (headOut != null)
            {
                if (trainSeq.Contains(headOut))
                    break;
                trainSeq.Add(headOut);
                if (headOut.SlaveList.Count == 0)
                    break;
                foreach (AcadObjectRef refObject in headOut.SlaveList)
                {
                    if (refObject.RefObject == null)
                        continue;
                    IAcadObject pObj = refObject.RefObject.ParentObject;
                    if (pObj != null)
                    {
                        headOut = pObj.GetChild<ScsCableOut>(typeof(ScsCableOut));
                        break;
                    }
                }
            }

            ConnectHighlightInfo connectInfo = new ConnectHighlightInfo();
            foreach (ScsCableOut cablOut in trainSeq)
            {
                connectInfo.RedObjects.Add(cablOut.MainAcadNodeOwner.AcId);
                // RemoveAll clears this out's slaves, which cuts the link to the next object; the
                // owners are marked red to show what was unlinked.
                cablOut.RemoveAll();
            }
            // Every out in trainSeq was changed, so all of them are written back to the net before
            // highlighting.
            trainObject.Net.SaveMeModifiedObjects();

            CaeModule.HighlightService.HightlightStructure(connectInfo);
            CaeModule.HighlightService.ResetWithResponse("\nДля продолжения нажмите [Enter]:");

            
        }

        /// <summary>
        /// Finds the chain's first object from any member. It takes the picked object's slave,
        /// climbs to the head slave, then takes the out of that slave's parent. Each missing link
        /// returns null, and so does a head out with no slaves.
        /// </summary>
        public ScsCableOut HeadOut(AcadObject trainObject)
        {
            ScsCableSlave cableSlave = GetCableSlave(trainObject);
            if (cableSlave == null)
                return null;
            List<ScsCableSlave> slavePath = new List<ScsCableSlave>();
            ScsCableSlave headSlave = GetTrainHead(cableSlave, ref slavePath);
            if (headSlave == null)
                return null;
            AcadObject parenObject = headSlave.ParentObject as AcadObject;
            if (parenObject == null)
                return null;
            ScsCableOut cableOut = GetCableOut(parenObject);
            if (cableOut == null)
                return null;
            if (cableOut.SlaveList.Count <= 0)
                return null;

            return cableOut;
        }
        /// <summary>
        /// Recursive climb: slave, then its master (which must be an ScsCableOut), then that out's
        /// parent, then the parent's slave. The last slave reached is returned when any link is
        /// missing. For A→B→C with C picked, the walk goes from C's slave to B's out, B's slave,
        /// A's out and A's slave; A's slave has no master, so it is returned. slavePath holds the
        /// visited slaves, so a ring returns the first slave seen twice.
        /// </summary>
        private ScsCableSlave GetTrainHead(ScsCableSlave cableSlave, ref List<ScsCableSlave> slavePath)
        {
            if (slavePath.Contains(cableSlave))
                return cableSlave;
            slavePath.Add(cableSlave);
            if (cableSlave.Master == null)
                return cableSlave;
            ScsCableOut cableOut = cableSlave.Master as ScsCableOut;
            if (cableOut == null)
                return cableSlave;
            IAcadObject pOwner = cableOut.ParentObject;
            if (pOwner == null)
                return cableSlave;
            ScsCableSlave pSlave = pOwner.GetChild<ScsCableSlave>(typeof(ScsCableSlave));
            if (pSlave == null)
                return cableSlave;
            return GetTrainHead(pSlave, ref slavePath);
        }
 
        public List<AcadObject> GetTrainSequnce(AcadObject obj, ref List<AcadObject> seq)
        {
            return seq;
        }

        /// <summary>
        /// Shows the title of the object owning the master of the picked object's slave, which is
        /// the previous object in the chain.
        /// </summary>
        public void ShowOwner()
        {
            GlobalId pairId = ToolwareModule.AcadServices.Selection.selectWo(string.Empty);
            if (pairId.IsNull)
                return;
            AcadObject acadObject = AcadNet.NewNet().OpenObject(pairId);
            if (acadObject == null)
                return;
            ScsCableSlave cableSlave =
                acadObject.GetChild<ScsCableSlave>(typeof(ScsCableSlave));
            if (cableSlave == null)
                return;
            if (cableSlave.Master == null)
                return;

            // The MessageBox shows the TitleName of the object that owns the master, not of the
            // picked object.
            MessageBox.Show(cableSlave.Master.MainAcadNodeOwner.TitleName);
        }
        public void BuildTrain()
        {
            AcadNet net = AcadNet.NewNet();
            GlobalId[] ids = ToolwareModule.AcadServices.Selection.selectWoSet("\nУкажите последовательность объектов для построения шлейфа");
            // Null comes back for fewer than two selected ids, and also when no usable object has
            // an out; nothing is highlighted then.
            ScsCableOut headOut = BuildTrain(net, ids);
            if (headOut != null)
            {
                ConnectHighlightInfo connectInfo = new ConnectHighlightInfo();
                this.HighLightConsumers(headOut.MainAcadNodeOwner as AcadObject, connectInfo);
                CaeModule.HighlightService.HightlightStructure(connectInfo);
                CaeModule.HighlightService.ResetWithResponse("\nДля продолжения нажмите [Enter]:");
            }
           
        }
        /// <summary>
        /// Links the selected objects in selection order. An id is skipped if it is null, fails to
        /// open, does not implement ITrainSupport or has no slave. For X, Y, Z: X's out becomes
        /// current and is the head. At Y, X's out is cleared and given Y's slave, and Y's out
        /// becomes current. At Z, Y's out is cleared and given Z's slave.
        /// </summary>
        public ScsCableOut  BuildTrain(AcadNet net, GlobalId[] ids)
        {
            if (ids.Length <= 1)
                return null;
            ScsCableOut cableOut =  null;
            ScsCableSlave cableSlave = null;
            ScsCableOut headOut = null;
            foreach (GlobalId id in ids)
            {
                if (id.IsNull)
                    continue;
                AcadObject acadObject = net.OpenObject(id);
                if (acadObject == null)
                    continue;
                if (!(acadObject is ITrainSupport))
                    continue;
                cableSlave = GetCableSlave(acadObject);
                if (cableSlave == null)
                    continue;

                // Clearing before AddSlave means each out points only to the next selected object,
                // replacing any earlier link.
                if (cableOut != null)
                {
                    cableOut.RemoveAll();
                    cableOut.AddSlave(cableSlave);
                }
                // An object with no out sets cableOut to null, so the next usable object is not
                // linked to anything before it.
                cableOut = GetCableOut(acadObject);
                if ((cableOut != null) && (headOut == null))
                    headOut = cableOut;
            }
            // The last object's out is cleared so the chain ends at the final selection.
            if (cableOut != null)
            {
                cableOut.RemoveAll();
            }
            // Saves even when no link was changed.
            net.SaveMeModifiedObjects();
            return headOut;
        }
        /// <summary>
        /// For an ICaeSubFiderObjects, the out is taken from its single fider object; with zero or
        /// several fider objects there is no out. Other objects use their own ScsCableOut child.
        /// </summary>
        private static ScsCableOut GetCableOut(AcadObject trainObject)
        {
            if (trainObject is ICaeSubFiderObjects)
            {
                List<IFiderObject> fiderObFiders = (trainObject as ICaeSubFiderObjects).FiderObjects;
                if (fiderObFiders.Count == 1)
                    return (fiderObFiders[0] as AcadObject).GetChild<ScsCableOut>(typeof(ScsCableOut));
                else
                    return null;
            }
            return trainObject.GetChild<ScsCableOut>(typeof(ScsCableOut));
        }
        /// <summary>
        /// Same rule as GetCableOut, applied to the ScsCableSlave child.
        /// </summary>
        private static ScsCableSlave GetCableSlave(AcadObject trainObject)
        {
            if (trainObject is ICaeSubFiderObjects)
            {
                List<IFiderObject> fiderObFiders = (trainObject as ICaeSubFiderObjects).FiderObjects;
                if (fiderObFiders.Count == 1)
                    return (fiderObFiders[0] as AcadObject).GetChild<ScsCableSlave>(typeof(ScsCableSlave));
                else
                    return null;
            }
            return trainObject.GetChild<ScsCableSlave>(typeof(ScsCableSlave));
        }
        /// <summary>
        /// Loads the full net and keeps ScsVerticalCableObject nodes on the current paper that
        /// implement ITrainSupport. For each of these whose first slave has a master, it records
        /// the slave's owner and the master's owner once each. It highlights those in green, lets
        /// the user unlink some, and then highlights whatever is still listed.
        /// </summary>
        public  void DestroyTrain()
        {
            AcadNet net = AcadNet.NewNet();
            net.Load();
            // Создаем список узлов с кабельными входами 
            List<ScsVerticalCableObject> verticalObjects = new List<ScsVerticalCableObject>();

            int paperId = ToolwareModule.AcadServices.Database.getCurrentPaperId();
            foreach (Node node in net.Nodes)
            {
                ScsVerticalCableObject vo = node as ScsVerticalCableObject;
                if (vo != null)
                {
                    if ((paperId == vo.AcId.paperId) && (vo is ITrainSupport))
                        verticalObjects.Add(vo);
                }
            }

            List<IAcadObject> trainObjects = new List<IAcadObject>();

            foreach (ScsVerticalCableObject vo in verticalObjects)
            {
                List<ScsCableSlave> slaveList = vo.CabelSlaves;
                if (slaveList.Count == 0)
                    continue;
                // Only the first slave of each object is checked; further slaves do not add owners
                // to the list.
                ScsCableSlave slave = slaveList[0];
                if (slave.Master == null)
                    continue;

                if (!trainObjects.Contains(slave.MainAcadNodeOwner))
                    trainObjects.Add(slave.MainAcadNodeOwner);
                if (!trainObjects.Contains(slave.Master.MainAcadNodeOwner))
                    trainObjects.Add(slave.Master.MainAcadNodeOwner);
            }

            // With no linked objects on this sheet, the user gets a prompt and nothing is changed.
            if (trainObjects.Count == 0)
            {
                CaeModule.HighlightService.ResetWithResponse("\nНа плане отсутствуют объекты, соединенные в шлейф [Enter]:");
                return;
            }

            ConnectHighlightInfo connectInfo1 = new ConnectHighlightInfo();
            foreach (AcadObject acadObj in trainObjects)
            {
                connectInfo1.GreenObjects.Add(acadObj.AcId);
            }
            CaeModule.HighlightService.HightlightStructure(connectInfo1,
                "\nВыберете устройства для исключения из шлейфа");
 
            // The private overload removes the unlinked objects from trainObjects, so the second
            // highlight shows only the objects still listed.
            DestroyTrain(net, trainObjects);

            ConnectHighlightInfo connectInfo2 = new ConnectHighlightInfo();
            foreach (AcadObject acadObj in trainObjects)
            {
                connectInfo2.GreenObjects.Add(acadObj.AcId);
            }

            CaeModule.HighlightService.HightlightStructure(connectInfo2);
            CaeModule.HighlightService.ResetWithResponse("\nДля продолжения нажмите [Enter]");
        }
        /// <summary>
        /// For each picked vertical object, every out is cleared (forward links), and each slave is
        /// removed from its master (backward links). Both sides are marked modified. The picked
        /// objects and the owners of their outs are then dropped from trainObjects. An empty
        /// selection returns before anything is saved.
        /// </summary>
        private void DestroyTrain(AcadNet net, List<IAcadObject> trainObjects)
        {
            GlobalId[] ids = ToolwareModule.AcadServices.Selection.selectWoSet("\nУкажите объект для удаления подключения шлейфом");

            if (ids.Length == 0)
                return;
            List<IAcadObject> objects2Modify = new List<IAcadObject>();
            foreach (GlobalId id in ids)
            {
                ScsVerticalCableObject vo = net.OpenObject(id) as ScsVerticalCableObject;
                if (vo == null)
                    continue;
                List<ScsCableOut> cableOutList = vo.CabelOuts;
                foreach (ScsCableOut cableOut in cableOutList)
                {
                    cableOut.RemoveAll();
                    cableOut.Modify();
                    objects2Modify.Add( cableOut.MainAcadNodeOwner);
                }

                List<ScsCableSlave> cableSlave = vo.CabelSlaves;

                foreach (ScsCableSlave slave in cableSlave)
                {
                    if (slave.Master != null)
                    {
                        AcadMasterSlaveObject master = slave.Master;
                        master.RemoveSlave(slave);
                        master.Modify();
                    }
                }
                objects2Modify.Add(vo);
            }

            foreach (AcadObject ao in objects2Modify)
            {
                trainObjects.Remove(ao);
            }

            net.SaveMeModifiedObjects();
        }
        /// <summary>
        /// Adds the object, then recurses into each slave owner; objects already visited are
        /// skipped, so a ring of links ends the walk.
        /// </summary>
        private void HighLightConsumers(AcadObject acadObj, ConnectHighlightInfo highLighInfo)
        {
            HighLightConsumers(acadObj, highLighInfo, new List<AcadObject>());
        }
        private void HighLightConsumers(AcadObject acadObj, ConnectHighlightInfo highLighInfo, List<AcadObject> visited)
        {
            if (acadObj == null)
                return;
            if (visited.Contains(acadObj))
                return;
            visited.Add(acadObj);
            // The object is added before its out is checked, so the last object in a chain is
            // highlighted too.
            highLighInfo.GreenObjects.Add(acadObj.AcId);
            ScsCableOut cableOut = GetCableOut(acadObj);
            if (cableOut == null)
                return;
            if (cableOut.SlaveList.Count == 0)
                return;

            foreach (AcadObjectRef refObj in cableOut.SlaveList)
            {
                // Slave references that are not ScsCableSlave are skipped; the visited list is
                // shared, so each object is added only once.
                ScsCableSlave cableSlave = refObj.RefObject as ScsCableSlave;
                if (cableSlave == null)
                    continue;
                HighLightConsumers(cableSlave.MainAcadNodeOwner as AcadObject, highLighInfo, visited);
            }
        }
        #endregion

    }
}
