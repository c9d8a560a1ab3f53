/*
 * Mutable, serializable record of one graph step: source and target nodes, a connector node, a
 * length used as a cost, and a flag that DfsIterator sets when the target was already visited.
 */
using System;

namespace Galmeria.Common.Nets
{
    [Serializable]
    public class Edge : IEdge
    {
        private INode _source;
        private INode _target;
        private INode _connector;
        private double _length;
        private bool _isCyclic;

        public INode Source
        {
            get => _source;
            set => _source = value;
        }

        public INode Target
        {
            get => _target;
            set => _target = value;
        }

        public INode Connector
        {
            get => _connector;
            set => _connector = value;
        }

        /// <summary>
        /// Virtual, so a subclass may compute the length instead of returning the stored field.
        /// </summary>
        public virtual double Length
        {
            get => _length;
            set => _length = value;
        }

        public bool IsCyclic
        {
            get => _isCyclic;
            set => _isCyclic = value;
        }
    }
}
