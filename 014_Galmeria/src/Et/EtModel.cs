using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.SCS.RoomServices;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Et
{
    /// <summary>
    /// Электрическая модель электрических сетей
    /// </summary>
    [ItemSerializable]
    public  class EtModel
    {
        /// <summary>
        /// Сеть соединений электрической модели
        /// </summary>
        private AcadNet _net;

        /// <summary>
        /// Сеть соединений электрической модели
        /// </summary>
        public AcadNet AcadNet
        {
            get { return _net; }
            set { _net = value; }
        }
    
        /// <summary>
        /// Все узлы модели
        /// </summary>
        public List<EtNode> EtNodes
        {
            get { return _etNodes; }
        }
            
        /// <summary>
        /// Коренные узлы (Щиты)
        /// </summary>
        [ItemPropertySerializable]
        public List<EtNode> Shells
        {
            get { return _shellList; }
            set { _shellList = value; }
        }
        /// <summary>
        /// Отсортировать щиты по имени
        /// </summary>
        public void SortShellsByName()
        {
            Shells.Sort(new ItemTextSorter<EtNode>());
        }
        /// <summary>
        /// Создать электрическую модель соединений
		/// </summary>
		/// <param name="shellPredicate">Если NULL то по умолчанию Диктуемые.</param>
		public void Build(System.Predicate<IPortMaster> shellPredicate)
        {
            // A null predicate selects only nodes whose IsDictate is set.
            List<IPortMaster> shells = GetShells(AcadNet, shellPredicate);
            foreach (IPortMaster portMaster in shells)
            {
                // Each shell starts with an empty ancestor chain, so cycle detection is per shell.
                EtNodeMasterSlave etNode = CreateEtNodeFider(portMaster, new List<EtNode>());
                // Null means the shell is already in the chain.
                if (etNode != null)
                {
                    Shells.Add(etNode);
                }
            }
        }

		private static List<IPortMaster> GetShells(AcadNet acadNet, System.Predicate<IPortMaster> shellPredicate)
        {
            List<IPortMaster> shells = new List<IPortMaster>();
            foreach (Node node in acadNet.Nodes)
            {
                IPortMaster acadObj = node as IPortMaster;
                if (acadObj == null ) continue;
                if(shellPredicate != null)
                {
                    if (shellPredicate(acadObj))
                        shells.Add(acadObj);
                }
                else if (acadObj.IsDictate)
                {
                    shells.Add(acadObj);
                }
            }
            return shells;
        }

        internal EtNodePort CreateEtNodePort(IPort port, List<EtNode> upNodes)
        {
            // A port already on the current ancestor chain is skipped, which stops endless
            // recursion on cyclic connections.
            if (IsExistUpChild(port, upNodes))// Обработка зацикливания соединений
                return null;

            EtNodePort etNodeAcadObj = new EtNodePort(port);

            try
            {
                etNodeAcadObj.EtModelNet = this;
                // Added to the global list before building children, so it is kept even if Build
                // throws.
                _etNodes.Add(etNodeAcadObj);
                upNodes.Add(etNodeAcadObj);
                etNodeAcadObj.Build(upNodes);
            }
            finally
            // Обязательное удаление, потому что один узел д.б. предком только для одной цепочки
            {
                // Removing the node after its subtree is built lets the same object appear again
                // in a sibling branch; only true cycles are cut.
                upNodes.Remove(etNodeAcadObj);
            }

            return etNodeAcadObj;
        }

        internal EtNodeMasterSlave CreateEtNodeFider(IPortMasterSlave masterSlave, List<EtNode> upNodes)
        {
            if (IsExistUpChild(masterSlave, upNodes)) // Обработка зацикливания соединений
                return null;

            EtNodeMasterSlave ethNodeFider = new EtNodeMasterSlave(masterSlave);
            try
            {
                ethNodeFider.EtModelNet = this;
                _etNodes.Add(ethNodeFider);
                upNodes.Add(ethNodeFider);
                ethNodeFider.Build(upNodes);
                return ethNodeFider;
            }
            finally
            // Обязательное удаление, потому что один узел д.б. предком только для одной цепочки
            {
                upNodes.Remove(ethNodeFider);
            }
        }

        /// <summary>
        /// Возвращает TRUE если есть объект соответствующий вводному
        /// </summary>
        /// <param name="newChild"></param>
        /// <param name="upNodes"></param>
        /// <returns></returns>
        public bool IsExistUpChild(object newChild, List<EtNode> upNodes)
        {
            foreach (EtNode etNode in upNodes)
            {
                // Compares by reference, not by equality.
                if (etNode.EtNodeObject == newChild)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Все узлы модели
        /// </summary>
        private List<EtNode> _etNodes = new List<EtNode>();

        /// <summary>
        /// Корневые узлы (Щиты)
        /// </summary>
        private List<EtNode> _shellList = new List<EtNode>();
        
    }
}
