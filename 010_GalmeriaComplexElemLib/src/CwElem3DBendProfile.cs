/*
 * Declares the corner profile element as a bend whose whole behaviour comes from CwElemBendBase,
 * built with the flags (true, false).
 */
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib
{
    [UgoType(100010, Text = "Угол", Version = 2, IsVisibleInUgoEditor = false, IsShowInPropPage = false)]
    public class CwElem3DBendProfile : CwElemBendBase
    {
        public const int version = 2;

        public CwElem3DBendProfile()
            : base(true, false)
        {
        }
    }
}
