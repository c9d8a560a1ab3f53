/*
 * Declares report output: table reports, a current or newly made IRpDocument, text style and
 * height settings per name, and tables created from a file name and an IList.
 */
using System.Collections;
using System.Collections.Generic;

using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Utils;
using Galmeria.Kit;

namespace Galmeria.Acad
{
    public interface IAcadReportService
    {
        ErrCode makeReport(WsReportTable repTable);
        /// <summary>
        /// tagList and valList are non-generic IList, so their element types are not checked at
        /// compile time.
        /// </summary>
        ErrCode makeReport(WsReportTable repTable, IList tagList, IList valList);
        void showTextSettings();
        IRpDocument makeDocument();
        IRpDocument curDocument();
        ErrCode SetTextHeight(string name, double height);
        ErrCode SetTextStyle(string name, string styleName);

        string GetTextStyle(string name);
        double GetTextHeight(string name);

        ErrCode InsertTextStyle(string name, string DescName, double textSize);
        ErrCode LoadTextStyleInfo();
        ErrCode LoadTextStyleToCurrentDocument(string textStyle);

        void CreateTable(string tableFileName, IList data, double scaleFactor);
        /// <summary>
        /// Same as the overload above, with an added Point3d position.
        /// </summary>
        void CreateTable(string tableFileName, IList data, double scaleFactor, Point3d position);




    }
}
