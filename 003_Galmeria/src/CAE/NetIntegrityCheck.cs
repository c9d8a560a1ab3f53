using System;
using System.Collections.Generic;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Common.Nets;
using Galmeria.Controls.UI;
using Galmeria.Studio.Forms;

namespace Galmeria.CAE
{
    /// <summary>
    /// Базовый класс для проверок	на целостности сетей.
    /// </summary>
    public abstract class NetIntegrityCheck : CaeBaseCheck
    {
        #region Поля и свойства
        /// <summary>
        /// Объекты, подключенные к сети.
        /// </summary>
        private SortedList<GlobalId, AcadNode> validObjects;

        /// <summary>
        /// Объекты, не подключенные к сети.
        /// </summary>
        private SortedList<GlobalId, AcadNode> invalidObjects;

        /// <summary>
        /// Системные входы.
        /// </summary>
        /// <returns>Returns SystemInputs</returns>
        private List<GlobalId> SystemInputs
        {
            // Rebuilt on every read from all nodes the subclass marks as inlets.
            get
            {
                var systemInputs = new List<GlobalId>();
                foreach (Galmeria.Common.Nets.INode node in _acadNet.Nodes)
                {
                    var nodeNode = node as Node;
                    var acadNode = nodeNode as AcadNode;
                    if (acadNode != null)
                    {
                        if (IsInlet(acadNode))
                        {
                            systemInputs.Add(acadNode.AcId);
                        }
                    }
                }

                return systemInputs;
            }
        }

        #endregion
        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="NetIntegrityCheck"/>.
        /// </summary>
        public NetIntegrityCheck()
        {
            Text = "Целостность сети";
            _nameOfCheck = "Проверки целостности сети";
        }
        #endregion

        #region Методы
        /// <summary>
        /// Для каждого объекта в проекте, определим состоит ли он в наборе объектов, прилегающих к системному входу.
        /// </summary>
        protected override void Check()
        {
            List<GlobalId> systemInputs = SystemInputs;
            // Each list holds the nodes reached from the inlets; a device counts as connected if
            // it appears in any of them.
            List<IList<GlobalId>> allServedNodes = NetSelector.selectNet(_acadNet, systemInputs, false);

            validObjects = new SortedList<GlobalId, AcadNode>();
            invalidObjects = new SortedList<GlobalId, AcadNode>();

            var skipedObjectsList = new List<Node>();
            foreach (Galmeria.Common.Nets.INode node in _acadNet.Nodes)
            {
                var nodeNode = node as Node;
                var acadNode = nodeNode as AcadNode;
                // Joints are never checked; subclasses narrow the set through IsDevice.
                if (acadNode != null && (!(acadNode is AcadJoint)
                    && IsDevice(nodeNode)))
                {
                    // Skipped objects are not reported but are passed to AfterCheck.
                    if (IsSkiped(acadNode))
                    {
                        skipedObjectsList.Add(acadNode);
                    }
                    else if (IsInCollection(acadNode, allServedNodes))
                    {
                        AddToValid(acadNode);
                    }
                    else
                    {
                        // An unconnected part of a complex is reported through its owner, so the
                        // owner appears once however many parts fail.
                        AcadNode owner = acadNode.ComplexOwner;
                        if (owner != null && owner != acadNode)
                        {
                            AddToInvalid(owner);
                        }
                        else
                        {
                            AddToInvalid(acadNode);
                        }
                    }
                }
            }

            AfterCheck(allServedNodes, skipedObjectsList);
        }

        /// <summary>
        /// Определяет можно ли пропустить объект (в этом случае он не учавствует в проверки и не отображается в журнале проверки).
        /// </summary>
        /// <param name="node"> The node</param>
        /// <returns> True если можно</returns>
        protected virtual bool IsSkiped(AcadNode node)
        {
            return false;
        }

        /// <summary>
        /// Выполняется  после проверки, позволяет выполнить дополнительные действия.
        /// </summary>
        /// <param name="nets">The nets.</param>
        /// <param name="skiped">The skiped.</param>
        protected virtual void AfterCheck(List<IList<GlobalId>> nets, List<Node> skiped)
        {
        }

        /// <summary>
        /// Определяет входит ли объект в тип объектов, для которых делается проверка.
        /// </summary>
        /// <param name="node"> Проверяемый объект</param>
        /// <returns> True если входит</returns>
        protected virtual bool IsDevice(Node node)
        {
            return node is AcadDevice;
        }

        /// <summary>
        /// Определяет является ли объект входом сети.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Returns is object is net input.</returns>
        protected abstract bool IsInlet(AcadNode node);

        /// <summary>
        /// Добавляет объект в массив проверенных объектов
        /// </summary>
        /// <param name="node">Объект</param>
        protected void AddToValid(AcadNode node)
        {
            // A key already present is ignored, so each object is counted once.
            if (validObjects.ContainsKey(node.AcId))
            {
                return;
            }
        
            validObjects.Add(node.AcId, node);
            CountSuccObject++;
        }

        /// <summary>
        /// Добавляет объект в массив не проверенных объектов.
        /// </summary>
        /// <param name="node">Объект</param>
        protected void AddToInvalid(AcadNode node)
        {
            if (node == null)
            {
                return;
            }

            // Duplicates are ignored so one error entry is made per object.
            if (invalidObjects.ContainsKey(node.AcId))
            {
                return;
            }
         
            invalidObjects.Add(node.AcId, node);
            var errorReport = new CaeCheckErrorObj("Объект не подключен к сети: " + node);
            errorReport.AddErrorObj(node);            
            ErrorList.Add(errorReport);
            CountErrorObject++;
        }

        /// <summary>
        /// Проверяет находится ли объект в сетях.
        /// </summary>
        /// <param name="node"> Проверяемый объект</param>
        /// <param name="nets"> The nets.</param>
        /// <returns>
        /// True - находится;
        /// False - не находится
        /// </returns>
        protected bool IsInCollection(AcadNode node, List<IList<GlobalId>> nets)
        {
            for (int i = 0; i < nets.Count; i++)
            {
                if (nets[i].Contains(node.AcId))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
