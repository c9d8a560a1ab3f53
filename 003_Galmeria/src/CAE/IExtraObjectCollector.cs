/*
 * Contract that takes a list of specification objects and returns a list of them.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public interface IExtraObjectCollector
    {
        List<IDbSpecificationObject> CollectObjects(List<IDbSpecificationObject> objList);
    }
}
