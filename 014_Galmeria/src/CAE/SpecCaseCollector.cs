/*
 * Gathers the ElDbCase children of every ScsVerticalCableObject in the given list into one flat
 * list; entries of any other type contribute nothing.
 */
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.SCS;

namespace Galmeria.CAE
{
    public class SpecCaseCollector : IExtraObjectCollector
    {
        List<IDbSpecificationObject> IExtraObjectCollector.CollectObjects(List<IDbSpecificationObject> objList)
        {
            var result = new List<IDbSpecificationObject>();
            foreach (var obj in objList)
            {
                var vco = obj as ScsVerticalCableObject;
                if (vco == null)
                    continue;
                // Cases are appended in input order, so a list without vertical cable objects
                // yields an empty result.
                var caseList = vco.GetChildren<ElDbCase>(typeof(ElDbCase));
                foreach (var caseObj in caseList)
                {
                    result.Add(caseObj);
                }
            }
            return result;
        }
    }
}
