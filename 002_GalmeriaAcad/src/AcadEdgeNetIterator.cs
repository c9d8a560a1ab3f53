using Galmeria.Common.Nets;
using System.Collections.Generic;

namespace Galmeria.Acad
{
    /// <summary>
    /// Depth-first walk over the network that yields one edge per connected segment, using the
    /// joints at both ends of each segment.
    /// </summary>
    public class AcadEdgeNetIterator : DfsIterator
    {
        // сеть, используемая для обхода
        protected AcadNet _AcadNet;
        protected IEdgeCreator _EdgeCreator;

        public AcadEdgeNetIterator(AcadNet acadNet, IEdgeCreator edgeCreator)
        {
            _AcadNet = acadNet;

            // A null creator falls back to the default EdgeCreator; the EdgeCreator property reads
            // and replaces the creator that the walk uses.
            _EdgeCreator = (edgeCreator == null) ? new EdgeCreator() : edgeCreator;
        }

        public IEdgeCreator EdgeCreator
        {
            get { return _EdgeCreator; }
            set { _EdgeCreator = value; }
        }

        #region AcadEdgeNetIterator members

        /// <summary>
        /// Стартовать обход сети с временными метками в виде структуры Edges
        /// </summary>
        /// <param name="device">узел - стартовая точка</param>
        public void StartBypassFromDevice(Node device)
        {
            // Both reset calls must come before the walk, or marks left by an earlier pass would
            // make visited nodes be skipped.
            ToolwareModule.AcadServices.GraphIterator.resetNodes();
            Node.resetIterMarkers(); // сбросить все метки итерации
            PassNetFromDevice(device);
        }

        /// <summary>
        /// Стартовать обход сети с временными метками в виде структуры Edges
        /// </summary>
        /// <param name="devices">массив узлов - стартовых точек</param>
        public void StartBypassFromDevices(Node[] devices)
        {
            ToolwareModule.AcadServices.GraphIterator.resetNodes();
            Node.resetIterMarkers(); // сбросить все метки итерации
            foreach (Node device in devices)
            {
                PassNetFromDevice(device);
            }
        }

        /// <summary>
        /// Starting from a trace also walks its virtual traces, and starting from a complex walks
        /// its inner nodes, before the device's own joints.
        /// </summary>
        private void PassNetFromDevice(Node device)
        {
            if (device is IAcadTrace)
            {
                // если стартует с трассы, то включить в обход и все виртуальные трассы развёрнутой сети
                IAcadTrace traceStart = device as IAcadTrace;
                List<AcadTraceVirtual> trVirts = traceStart.VirtualTraces;
                foreach (var trVirt in trVirts)
                {
                    PassNetFromDevice(trVirt);
                }
            }
            if (device is AcadComplex)
            {// начать отсюда - не с комплекса
                AcadComplex complDevice = device as AcadComplex;
                for (int i = 0; i < complDevice.ContentList.Count; i++)
                {
                    AcadNode node = complDevice.ContentList[i] as AcadNode;
                    if (node != null)
                        PassNetFromDevice(node);
                }
            }

            foreach (IJointObject jnt in device.Nodes)
            {
                if (jnt != null)
                    Start(jnt as Node);
            }

        }

        protected override Edges getNextNodes(Node node, Edge prevEdge)
        {
            Edges edges = new Edges() { };

            // Clears edges left over from an earlier step before building this step's edges.
            node.Edges.Clear();

            // проверим эквивалентность Узла и объекта схемы АКАДа
            if (node is IJointObject)
            {
                // текущий объект схемы - соединение
                IJointObject joint = node as IJointObject;
                GetEdges(edges, joint, prevEdge);
            }

            return edges;
        }

        protected virtual void GetEdges(Edges edges, IJointObject joint, Edge prevEdge)
        {
            Node jointNode = joint as Node;
            if (jointNode == null) return;
            var trs = new List<Node>();
            foreach (Node node in jointNode.Nodes)
            {
                if (node is ITraceSegment)
                {
                    // подключены участки
                    trs.Add(node);
                }
            }

            foreach (ITraceSegment tr in trs)
            {
                Edge edge = _EdgeCreator.Create() 
                    as Edge;
                // узнаём узел, где заканчивается ветвь
                IJointObject nextJoint = GetNextJoint(tr as Node,   
                    joint as Node);
                if (nextJoint != null)
                {
                    edge.Source = joint as Node;
                    edge.Target = nextJoint as Node;
                    edge.Connector = tr.RealTrace;
                    edge.TraceSegment = tr as Node;
                    edge.Length = tr.Length;
                    
                    // устанавливаем, что в тупик нельзя идти по той же ветви
                    if (edge.Target != prevEdge.Source ||
                        edge.Connector != prevEdge.Connector)
                    {
                        edges.Add(edge);
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает следующий объект, куда ведёт переданный участок
        /// </summary>
        /// <returns>Если элемент не найден - возвращает null</returns>
        protected IJointObject GetNextJoint(Node trace, Node thisJoint)
        {
            if (trace.Nodes.Count != 2)
                return null;

            if (trace.Nodes[0] == thisJoint)
                return trace.Nodes[1] as IJointObject;

            if (trace.Nodes[1] == thisJoint)
                return trace.Nodes[0] as IJointObject;

            return null;
        }

        #endregion
    }
}
