/*
 * Declares read-only descriptive strings for database objects on top of a specification tree,
 * where each IDbSpecificationObject holds a list of children of its own type.
 */
using System.Collections.Generic;
using Galmeria.Data;

namespace Galmeria.Acad
{
    public interface IDbSpecificationObject : IDbIdProvider
    {
        List<IDbSpecificationObject> ChildReportObjects { get; }
        /// <summary>
        /// SpecCount is a double, so fractional counts can be stored.
        /// </summary>
        double SpecCount { get; set; }
        bool IsSpec { get; set; }
    }

    public interface IAcadDbObject : IDbSpecificationObject, IDbIdProvider
    {
        string Name { get; }
        string Standart { get; }
        string Code { get; }
        string Mass { get; }
        string Manufacturer { get; }
        string Description { get; }
    }
}
