/*
 * Settable pattern settings for CAD documents: text values for the first and second pages, the
 * page format and blocks, and integer counts for the start page and for each next page.
 */
using System;

namespace Galmeria.CAE
{
    public interface ICadDwgPattern
    {
        String CadDocFirstPage { get; set; }
        String CadDocSecondPage { get; set; }
        String PageFormat { get; set; }
        String CadDocBlocks { get; set; }
        int PerStartPage { get; set; }
        int PerNextPage { get; set; }
    }
}
