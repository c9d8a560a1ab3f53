/*
 * An outgoing-cable element in the drawing structure that acts as a master port linked to slave
 * cable connections. It keeps one ScsDbCableRef per pair of thread data and segment id, created on
 * demand, plus a calculation result shown in the "Расчеты" category. Through IPort it lists its
 * slaves, links slaves taken from cable supply objects (asking the user when several fit), unlinks
 * them, and builds the three-colour highlight set. Through IStructureCompose, removal is the only
 * structural edit allowed. The property editor works on the parent object when one exists.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Et;  // для Et.IEtPropertyObjectWrp
using Galmeria.CAE;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
    /// <summary>
    /// AcadBase - т.к. этот элемент может быть мастером (указывают на след. элементы) и слейвом (указывается из предыдущих элементов)
    /// </summary>
    [UgoType(UgoTypes.OUT_CABLE, Text = "ElCaseCabelOut", Version = version, IsDo = true)]
    public class ScsCableOut : Galmeria.Acad.AcadData, IStructureCompose, Galmeria.Et.IEtPropertyObjectWrp, CAE.IPort, Galmeria.CAE.IPortArchitecture
    {
        /// <summary>
        /// Passed as Version in the UgoType attribute on the class.
        /// </summary>
        public const int version = 4;

        /// <summary>
        /// A new instance is a master and not remaining content, with an empty cable reference list
        /// and a fresh calculation result.
        /// </summary>
        public ScsCableOut()
            : base()
        {
            TitleName = "Отх. кабель";

            _isRemaningContent = false;
            _isMaster = true;

            DbCableList = new List<ScsDbCableRef>();

            CalcResult = new ScsPwCalcResult();
        }

        protected override string ContentNameDefault
        {
            get { return "Отх. кабель"; }
        }

        bool IStructureCompose.IsCanAddToObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanRemoveObj
        {
            get { return true; }
        }

        bool IStructureCompose.IsCanUpObj
        {
            get { return false; }
        }

        bool IStructureCompose.IsCanDownObj
        {
            get { return false; }
        }

        /// <summary>
        /// Shows the feeder-train icon when the parent is a CaeFider whose IsInputFider returns
        /// true; every other case gets the out-cable icon.
        /// </summary>
        public override Enum Image
        {
            get
            {
                if (ParentObject is Galmeria.CAE.CaeFider && (ParentObject as Galmeria.CAE.CaeFider).IsInputFider())
                {
                    return Galmeria.ObjectLib.WireCommon.Images.FiderTrain;
                }

                return Galmeria.ObjectLib.WireCommon.Images.OutCable;
            }
        }

        /// <summary>
        /// Filled only through GetCabelRef; the private setter leaves the constructor as the only
        /// place the list itself is replaced.
        /// </summary>
        [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(ScsDbCableRef))]
        public List<ScsDbCableRef> DbCableList { get; private set; }

        /// <summary>
        /// Goes through GetCabelRef, so a matching reference is created if none exists before the
        /// id is written.
        /// </summary>
        public void SetCabelId(ScsCableThreadData threadData, GlobalId segId, int cabelDbId)
        {
            ScsDbCableRef cableRef = GetCabelRef(threadData, segId);

            cableRef.CabelDbId = cabelDbId;
        }

        /// <summary>
        /// Searches linearly for a reference whose thread data matches (compared through Equals
        /// with the flag true) and whose segment id is equal. On a miss it stores the thread's
        /// ThreadIds and the segment in a new reference, adds it to DbCableList and returns it, so
        /// the result is never null.
        /// </summary>
        public ScsDbCableRef GetCabelRef(ScsCableThreadData threadData, GlobalId segId)
        {
            foreach (ScsDbCableRef cableRef in DbCableList)
            {
                if (threadData.Equals(cableRef.ThreadData, true) && segId == cableRef.SegId)
                {
                    return cableRef;
                }
            }

            List<int> threadIds = threadData.ThreadIds;
            ScsDbCableRef dbCableRef = new ScsDbCableRef();
            dbCableRef.ThreadData = threadIds;
            dbCableRef.SegId = segId;

            DbCableList.Add(dbCableRef);

            return dbCableRef;                            
        }


        [UgoPropertyAttribute]
        [Property(Text = "Расчеты", Category = "Расчеты")]
        public ScsPwCalcResult CalcResult { get; set; }                

        /// <summary>
        /// Property editing is redirected to the parent object when there is one, so the cable
        /// edits the same object as its parent.
        /// </summary>
        object Et.IEtPropertyObjectWrp.PropertyWrapper
        {
            get
            {
                if (ParentObject != null)
                {
                    return ParentObject;
                }
                else
                {
                    return this;
                }
            }
        }

        /// <summary>
        /// Builds a new list on each read. Referenced objects that do not implement IPortSlave are
        /// left out.
        /// </summary>
        List<CAE.IPortSlave> CAE.IPort.Slaves
        {
            get 
            {
                List<CAE.IPortSlave> slaves = new List<CAE.IPortSlave>();

                foreach (AcadObjectRef acadObjectRef in SlaveList)
                {
                   if(acadObjectRef.RefObject is CAE.IPortSlave) 
                   {
                       slaves.Add(acadObjectRef.RefObject as CAE.IPortSlave);
                   }
                }

                return slaves;
            }                
        }

        string CAE.IPort.GetPortName()
        {
            return TitleName;
        }

        /// <summary>
        /// Objects that are not ICableSupplyObject are ignored. A single-slave object contributes
        /// its ScsCableSlave child, if it has one. For multi-slave objects, zero slaves adds
        /// nothing and one slave is added directly. With two or more, a modal dialog asks which to
        /// add, and a null selection skips that object while the loop continues with the rest.
        /// </summary>
        void CAE.IPort.AddSlave(List<AcadMasterSlaveObject> slaveList)
        {
            foreach (AcadMasterSlaveObject acadObject in slaveList)
            {
                ICableSupplyObject cab = acadObject as ICableSupplyObject;

                if (cab != null)
                {
                    if (cab.IsSingleSlave)
                    {
                        ScsCableSlave connection = (cab as AcadObject).GetChild<ScsCableSlave>(typeof(ScsCableSlave));
                        if (connection != null)
                        {
                            AddSlave(connection);
                        }
                    }
                    else
                    {
                        List<ScsCableSlave> connections = cab.CabelSlaves;

                        if (connections.Count != 0)
                        {
                            if (connections.Count == 1)
                            {
                                AddSlave(connections[0]);
                            }
                            else
                            {
                                using (SelectingCableSlaveForm selectSlaveForm = new SelectingCableSlaveForm())
                                {
                                    selectSlaveForm.SetData(cab);

                                    selectSlaveForm.ShowDialog();

                                    ScsCableSlave selectedConnection = selectSlaveForm.SelectedCableSlave;

                                    if (selectedConnection == null)
                                    {
                                        continue;
                                    }

                                    AddSlave(selectedConnection);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A slave is unlinked only when the object has exactly one ScsCableSlave child; objects
        /// with none or several are left linked.
        /// </summary>
        void CAE.IPort.Remove(List<AcadMasterSlaveObject> objList)
        {
            foreach (AcadMasterSlaveObject acadMasterSlaveObject in objList)
            {
                List<ScsCableSlave> connections = acadMasterSlaveObject.GetChildren<ScsCableSlave>(typeof(ScsCableSlave));

                if (connections.Count == 1)
                {
                    RemoveSlave(connections[0]);
                }
            }
        }

        /// <summary>
        /// This cable's own node is marked yellow and its slaves green. Slaves of every other
        /// ScsCableOut under the same ParentObject are marked yellow-green, which sets them apart
        /// from this port's own links.
        /// </summary>
        ConnectHighlightInfo CAE.IPort.GetHighlightInfo()
        {
            ConnectHighlightInfo connectHighlightInfo = new ConnectHighlightInfo();


            connectHighlightInfo.YellowObjects.Add(MainAcadNodeOwner.AcId);
            foreach (AcadObjectRef slaveObject in SlaveList)
            {
                connectHighlightInfo.GreenObjects.Add(slaveObject.RefObject.MainAcadNodeOwner.AcId);
            }

            List<ScsCableOut> list = ParentObject.GetChildren<ScsCableOut>(typeof(ScsCableOut));

            foreach (ScsCableOut item in list)
            {
                if (item != this)
                {
                    foreach (AcadObjectRef slaveObject in item.SlaveList)
                    {
                        connectHighlightInfo.YellowGreenObjects.Add(slaveObject.RefObject.MainAcadNodeOwner.AcId);
                    }
                }
            }

            return connectHighlightInfo;
        }


        /// <summary>
        /// Returns the same TitleName as GetPortName.
        /// </summary>
        string IPort.OutLabel
        {
            get { return this.TitleName; }
        }
    }
}
