/*
 * Exposes an object count and mark data as dictionaries: string keys map to integer-keyed object
 * maps, plus one resulting integer-to-object map.
 */
using System.Collections.Generic;

namespace Galmeria.CAE.MarkService
{
    public interface IMultipleMarkObject
    {
        int ObjectsCount { get; }
        Dictionary<string,Dictionary<int,object>> MarkData { get; }
        Dictionary<int,object> ResultMarkData { get; }

    }
}
