/*
 * Declares one Build method that takes a non-generic IList, so element types go unchecked.
 */
using System.Collections;
using System.Collections.Generic;

using Galmeria.Kit;
using Galmeria.Acad;
using Galmeria.Utils;

namespace Galmeria.Acad
{
    public interface ISpecificationBuilder
    {
        void Build(IList data);
    }
}
