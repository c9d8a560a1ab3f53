/*
 * Tree items for the electrical group model. An ElGroupDevice adds itself to its ElGroupNet when
 * it is constructed. AddOwnConsumers gathers consumer data from the item's object: directly,
 * through complex parts, or by walking section ports to the consumers behind them. For a feeder it
 * also records the supply object. BuildControlNet turns the device's control connections into
 * cable items, each with a child item for the device at the other end. ElGroupCaseDevice only
 * passes the net to the base constructor.
 */
using System.Collections.Generic;
using Galmeria.SCS;
using Galmeria.Acad;
using Galmeria.Et;
using Galmeria.Electrica;
using Galmeria.Utils;
using System.Linq;
using System;
using System.Windows;

namespace Galmeria.CAE
{
    public class ElGroupDevice : ElGroupNetItem
    {
        private double _deviceHeight;

        /// <summary>
        /// A null net is allowed; the device is then not added to any net's device list.
        /// </summary>
        public ElGroupDevice( ElGroupNet grNet )
        {
            if( grNet != null )
            {
                grNet.GrDevices.Add( this );
            }
        }

        public double DeviceHeight
        {
            get { return _deviceHeight; }
            set { _deviceHeight = value; }
        }

        #region Потребители

        /// <summary>
        /// Visited set for GetSectionMasterConsumers. It is cleared before and after each walk, so
        /// every AddOwnConsumers call starts fresh.
        /// </summary>
        private List<ISectionPortMaster> _processedPortMasters = new List<ISectionPortMaster>();

        public override void AddOwnConsumers()
        {
            if( ItemObject is CaeConsumer )
            {
                // Complex-part consumers are checked first, so their GetComplexConsumerData is
                // used in place of GetConsumerData.
                if( ItemObject is IComplexPartConsumer )
                {
                    IComplexPartConsumer complConsumer = ItemObject as IComplexPartConsumer;
                    DirectConsumers.AddRange( complConsumer.GetComplexConsumerData() );
                }
                else
                {
                    CaeConsumer consumer = ItemObject as CaeConsumer;
                    DirectConsumers.AddRange( consumer.GetConsumerData() );
                }
            }

            _processedPortMasters.Clear();
            if( ItemObject is ISectionPortMaster )
            {
                List<CaeConsumer> portMasterConsumers = GetSectionMasterConsumers( ItemObject as ISectionPortMaster );
                // ConsumerData.AddUniqRange keeps data already taken from the item itself from
                // being added twice.
                foreach( CaeConsumer consumer in portMasterConsumers )
                    ConsumerData.AddUniqRange( DirectConsumers, consumer.GetConsumerData() );
            }
            
            _processedPortMasters.Clear();
            CaeFider srcFider = ItemObject as CaeFider;
            if( srcFider != null && srcFider.SupplyObject != null )
                this.SupplyConsumers.Add(srcFider.SupplyObject);
        }

        private List<CaeConsumer> GetSectionMasterConsumers( ISectionPortMaster portMaster )
        {
            // This check stops cycles. If master A's ports lead to master B and B's lead back to
            // A, the second visit to A returns an empty list instead of recursing without end.
            if( _processedPortMasters.Contains( portMaster ) )
            {
                // Уже обработан portMaster
                return new List<CaeConsumer>();
            }
            _processedPortMasters.Add( portMaster );

            List<CaeConsumer> consumers = new List<CaeConsumer>();

            foreach( ISectionPort sectPort in portMaster.PortList )
            {
                foreach( IPortSlave portSlave in sectPort.Slaves )
                {
                    AcadObject acadObj = portSlave as AcadObject;
                    if( acadObj != null )
                    {
                        // The consumer is found through the node that owns the slave, not through
                        // the slave object itself.
                        var acadNode = acadObj.MainAcadNodeOwner as AcadNode;

                        if( acadNode != null )
                        {
                            if( acadNode is CaeConsumer )
                            {
                                CaeConsumer.AddUniq( consumers, acadNode as CaeConsumer );
                            }
                            else
                                if( acadNode is ISectionPortMaster )
                                {
                                    // A nested port master is walked recursively, and its
                                    // consumers are merged without duplicates.
                                    CaeConsumer.AddUniqRange( consumers, GetSectionMasterConsumers( acadNode as ISectionPortMaster ) );
                                }
                        }
                    }
                }
            }

            return consumers;
        }

        #endregion

        #region Сигнальные соединения
        public List<EtConnNetItem> ControlConnections { get; set; }

        internal void BuildControlNet( AcadObject device )
        {
            var controlConns = ScsWireCommonModule.ControlCableMaster.GetConnections( device, false );
            // When there are no connections, ControlConnections becomes null rather than an empty
            // list, so readers must check for null.
            if( controlConns == null )
            {
                ControlConnections = null;
                return;
            }

            ControlConnections = new List<EtConnNetItem>();
            foreach( ElControlPort controlConn in controlConns )
            {
                ElControlPanel panel = controlConn.SlavePanel;
                // A connection without a slave panel produces no item.
                if( panel != null )
                {
                    ElGroupControlCable cable = new ElGroupControlCable()
                    {
                        Text = string.Format( "Контрольный кабель: {0}м", controlConn.FullCableLengthPrp ),
                        ItemColor = CwColors.DimGray,
                        ItemImage = Galmeria.ObjectLib.WireCommon.Images.ControlWire,
                        ItemObject = controlConn,
                        PropertyObject = controlConn,
                    };
                    ControlConnections.Add( cable );

                    ElGroupControlDevice grDevice = new ElGroupControlDevice();
					IAcadObject devAcadObj;
                    // Picks which device is shown under the cable: for a master port it is the
                    // panel's parent, otherwise the port's own parent.
                    if (controlConn.IsMasterPort)
                    {
                        devAcadObj = panel.ParentObject;
                    }
                    else
                    {
                        devAcadObj = controlConn.ParentObject;
                    }
                    grDevice.Text = devAcadObj.GetFullTitleName( "." );
                    grDevice.ItemColor = CwColors.DimGray;
                    grDevice.ItemImage = devAcadObj.Image;
                    grDevice.ItemObject = devAcadObj;
                    grDevice.PropertyObject = devAcadObj;
                    cable.Children.Add( grDevice );
                }
            }
        }
        #endregion
    }
    
    public class ElGroupCaseDevice : ElGroupDevice
    {
        public ElGroupCaseDevice( ElGroupNet grNet )
            : base( grNet )
        {
        }
    }
}
