/*
 * Declares a tree of report widgets: every widget has a string Id and a Position, blocks hold and
 * create child widgets, pages and tables are blocks, and a document owns numbered pages. Blocks
 * produce lines, text, tables and nested blocks through their Make methods, each taking a Point3d
 * position. IRpDocument is IDisposable, so a document should end in Dispose or a using block.
 */
using System;
using Galmeria.Utils;
using Galmeria.Kit;

namespace Galmeria.Acad
{    
    public interface IRpWidget
    {
        string Id { get; }
        Point3d Position { get; set; }
    }

    public interface IRpBlock : IRpWidget
    {
        Point3d GetSize();
        RpRect GetRect();
        int GetWidgetCount();
        /// <summary>
        /// A widget can be fetched by int id or by string id, and the two indexers below offer the
        /// same pair of lookups.
        /// </summary>
        IRpWidget GetWidget(int id);
        IRpWidget GetWidget(string id);
        IRpWidget this[int id] { get; }
        IRpWidget this[string id] { get; }
        void SetScale(double x, double y);
        IRpBlock MakeBlock(string strName, Point3d p);
        IRpBlock MakeBlock(string strName, string blockName, Point3d p);
        /// <summary>
        /// Line width is given separately for each end, fWidth1 and fWidth2.
        /// </summary>
        IRpLine MakeLine(Point3d p1, Point3d p2, double fWidth1, double fWidth2);
        IRpText MakeText(Point3d p, string strStyle, string strText);
        IRpTable MakeTable(Point3d p);
        void Explode();
    }

    public interface IRpDocument : IDisposable
    {
        string Name { get; set; }
        int Number { get; set; }
        int PageCount { get; }
        IRpPage MakePage(string format, string punch);
        IRpPage MakePageModalSpace(string punch);
        /// <summary>
        /// GetPage takes an int index, and PageCount gives the number of pages to range over.
        /// </summary>
        IRpPage GetPage(int index);
        ErrCode Update();
        ErrCode Save(string fileName);
    }

    public interface IRpLine : IRpWidget
    {
        Point3d EndPosition { get; set; }
    }

    /// <summary>
    /// IRpWidget is listed again although IRpBlock already extends it, and repeating it adds no
    /// members.
    /// </summary>
    public interface IRpPage : IRpBlock, IRpWidget
    {
        IRpDocument Document { get; }
        int Number { get; set; }
    }

    public interface IRpTable : IRpBlock, IRpWidget
    {
        void AddRow();
        void AddCol();
        int GetRowCount();
        int GetColCount();
        /// <summary>
        /// Cells are addressed row first, then column, and SetCellSpan takes its row and column
        /// span counts in the same order.
        /// </summary>
        void SetCellText(int row_ind, int col_ind, string value);
        string GetCellText(int row_ind, int col_ind);
        double GetCellPadding();
        void SetColWidth(int col_ind, double value);
        double GetColWidth(int col_ind);
        void SetRowHeight(int row_ind, double value);
        double GetRowHeight(int row_ind);
        void SetRowAlign(int row_ind, RpAlign value);
        void SetColAlign(int col_ind, RpAlign value);
        void SetCellSpan(int row_ind, int col_ind, int row_span, int col_span);
        void SetHorisontalLineDrawMode(bool isHoris);
        bool GetHorisontalLineDrawMode();
        void SetVerticalLineDrawMode(bool isVert);
        bool GetVerticalLineDrawMode();
        void Update();
        void SetTextStyle(int row_id, string style);
        void SetTextHeight(int row_id, double height);
    }

    public interface IRpText : IRpWidget
    {
        void AddLine(string value);
        void AddLine(double value);
        void AddLine(int value);
        void SetText(string value);
        string OriginalText { get; set; }
        void AddSeparator();
        void Clear();
        double ActualWidth { get; }
        double ActualHeight { get; }
        void SetHeight(double height);
        void SetStyle(string styleName);
        void SetAlign(RpAlign align);
        void Underline(bool isUnderline);
        double GetStringWidth(string textStr);
        double GetBorderWidth();
    }
}
