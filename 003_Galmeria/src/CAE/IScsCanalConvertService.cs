/*
 * Contract for a conversion applied to a given AcadNet; it returns nothing.
 */
using System;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    public interface IScsCanalConvertService
    {
        void Convert(AcadNet net);
    }
}
