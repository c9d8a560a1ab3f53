/*
 * Models one numbered bus section that acts as a port master and a feeder master in a connection
 * network. Ports are added through AddPort, which sorts feeders into input and output lists and
 * stamps them with the section number. When the added port is itself a feeder master, its
 * non-section feeders are pulled in as ports too. The port-side members report the title, an empty
 * slave list and slave changes that do nothing.
 */
using System;
using System.Collections.Generic;
using Galmeria.CAE;
using System.Drawing;

namespace Galmeria.Electrica
{
    public class ShellBusSection : IFiderMaster
    {
        public ShellBusSection(int secNum)
        {
            SecNum = secNum;
        }
        public int SecNum { get; private set; }

        private List<IPort> _ports = new List<IPort>();
        public List<IPort> Ports { get { return _ports; } set { _ports = value; } }
        List<IPort> IPortMaster.PortList
        {
            get { return this.Ports; }
        }

        bool IPortMaster.IsDictate
        {
            get { return false; }
        }

        bool IPortMaster.IsPortExpandable
        {
            get { return true; }
        }

        /// <summary>
        /// A new empty list is returned on each call, so anything added to it is not kept.
        /// </summary>
        List<IPortSlave> IPort.Slaves
        {
            get { return new List<IPortSlave>(); }
        }

        string IPort.GetPortName()
        {
            return TitleName;
        }
        public string TitleName { get; set; }
        public Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.BoardSection; }
        }

        /// <summary>
        /// Slave changes are ignored, in line with the always-empty slave list.
        /// </summary>
        void IPort.AddSlave(List<Galmeria.Acad.AcadMasterSlaveObject> slaveList)
        {
        }

        void IPort.Remove(List<Galmeria.Acad.AcadMasterSlaveObject> objList)
        {
        }

        Galmeria.CAE.ConnectHighlightInfo IPort.GetHighlightInfo()
        {
            return new ConnectHighlightInfo();
        }

        string IPort.OutLabel
        {
            get { return TitleName; }
        }
        #region IFiderMaster

        /// <summary>
        /// Every added port goes into Ports; feeders are also classified, and a nested feeder
        /// master is flattened so that its feeders are classified here as well.
        /// </summary>
        public void AddPort(IPort port)
        {
            Ports.Add(port);
            CaeFider fdr = port as CaeFider;
            if (fdr != null)
            {
                AddFider(fdr);
            }
            IFiderMaster fm = port as IFiderMaster;
            if (fm != null)
            {
                AddFiderMaster(fm);
            }
        }

        /// <summary>
        /// Section feeders of the nested master are skipped, and each other feeder goes back
        /// through AddPort, so it is also added to Ports.
        /// </summary>
        private void AddFiderMaster(IFiderMaster fiderMaster)
        {
            foreach (IPort port in fiderMaster.PortList)
            {
                CaeFider fdr = port as CaeFider;
                if (fdr != null && fdr.FiderType != FiderTypeEnum.SECTION_FIDER)
                {
                    AddPort(fdr);
                }
            }
        }

        /// <summary>
        /// Any feeder type other than input, including a section feeder added directly, is counted
        /// as an output.
        /// </summary>
        private void AddFider(CaeFider fider)
        {
            fider.ShellSecNum = SecNum;
            if (fider.FiderType == FiderTypeEnum.INPUT_FIDER)
            {
                InputFiders.Add(fider);
            }
            else
            {
                OutputFiders.Add(fider);
            }
        }

        private List<IElSupplyObject> _inputFiders = new List<IElSupplyObject>();
        public List<IElSupplyObject> InputFiders
        {
            get { return _inputFiders; }
        }

        private List<IElSupplyObject> _outputFiders = new List<IElSupplyObject>();
        public List<IElSupplyObject> OutputFiders
        {
            get { return _outputFiders; }
        }
        #endregion
    }
}
