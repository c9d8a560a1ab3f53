namespace Galmeria.CAE
{
    /// <summary>
    /// A part of the connection structure (master device, port or slave) that the connecting master shows as a node.
    /// </summary>
    public interface IPortArchitecture
    {
    }

    /// <summary>
    /// A master or slave device of the master-slave connections.
    /// </summary>
    public interface IPortMasterSlave
    {
    }

    /// <summary>
    /// A port the connecting master does not show (with everything under it).
    /// </summary>
    public interface IAttacherViewDisableObj
    {
    }

    /// <summary>
    /// An object that is not turned to the trace's direction when it is inserted on one.
    /// </summary>
    public interface INotRatatableDuringIndert
    {
    }

    /// <summary>
    /// A table that may be empty: the table service loads no defaults for it.
    /// </summary>
    public interface ICaeAllowEmptyTable
    {
    }

    /// <summary>
    /// The number of the folder category a document's path belongs to (drawings and reports have their own).
    /// </summary>
    public interface IPathCategoryNumberProvider
    {
        int PathCategoryNumber { get; }
    }
}
