/*
 * Minimal graph contracts: a net holds nodes, and each node knows its net, its linked nodes and an
 * id. INodes is the list type they share, with add and remove operations.
 */
using System.Collections;
using System.Collections.Generic;

namespace Galmeria.Common.Nets
{
    public interface INet
    {
        INodes Nodes { get; }
    }

    public interface INode
    {
		INet Net {
			get;
		}

		INodes Nodes {
			get;
		}

		long NodeId {
			get;
		}
	}

    public interface INodes : IEnumerable<INode>
    {
        INode this[int index] { get; }
        int Count { get; }

        void Add(INode node);
        void Remove(INode node);
        void RemoveAll();
        void RemoveAll(System.Predicate<INode> match);
    }
}
