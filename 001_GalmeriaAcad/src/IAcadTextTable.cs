/*
 * Declares a text table that is set up through SetSizes and read back through matching getters,
 * with one header line and a list of content lines.
 */
using System.Collections.Generic;
using Galmeria.Utils;
using Galmeria.Kit;
using Galmeria.Acad;
using Galmeria.Studio;

namespace Galmeria.Acad
{
  public interface IAcadTextTable
    {        
        /// <summary>
        /// Column widths and alignments come as two separate lists and are returned by
        /// GetColumnSizes and GetColumnAligment.
        /// </summary>
        void SetSizes(double headHeight, double lineHeight, double textSize, List<double> colSizes, List<int> aligment);
        double GetHeadHeight();
        double GetContentHeight();
        double GetTextSize();
        List<double> GetColumnSizes();
        List<int> GetColumnAligment();
        void setHeadLine(AcadTableLineData header);
        AcadTableLineData getHeadLine();
        void setTextData(List<AcadTableLineData> content);
        List<AcadTableLineData> getTextData();        
        double getStringLength(string strLine);
    }
}
