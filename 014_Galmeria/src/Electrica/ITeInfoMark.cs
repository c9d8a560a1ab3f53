/*
 * Exposes a TeSubSlave with editable position strings, and derives a position from a list of
 * marks.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.Electrica
{
    public interface ITeInfoMark
    {
        IAcadObject TeSubSlave { get; }
        string TePosition { get; set; }
        string TePositionNumber { get; set; }

        string GetTePosition(List<ITeInfoMark> list);
    }
}
