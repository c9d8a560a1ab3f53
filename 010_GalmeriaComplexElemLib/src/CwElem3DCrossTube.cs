/*
 * Declares the X-shaped tube joint as a cross element whose behaviour comes from CwElemCrossBase,
 * built with the flags (true, true).
 */
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib
{
    [UgoType(100013, Text = "X-образное соеденение", Version = 2, IsVisibleInUgoEditor = false)]
    public class CwElem3DCrossTube : CwElemCrossBase
    {
        public const int version = 2;

        public CwElem3DCrossTube()
            : base(true, true)
        {
        }
    }
}
