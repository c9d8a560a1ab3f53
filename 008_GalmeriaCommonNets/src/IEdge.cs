namespace Galmeria.Common.Nets {
	/// <summary>
	/// A link of the net between two nodes, as IEdgeCreator hands it out (Edge is the default).
	/// </summary>
	public interface IEdge {
		Node Source { get; set; }
		Node Target { get; set; }
		Node Connector { get; set; }
		Node TraceSegment { get; set; }
		double Length { get; set; }
		bool IsCyclic { get; set; }
		bool IsLoop { get; set; }
	}
}
