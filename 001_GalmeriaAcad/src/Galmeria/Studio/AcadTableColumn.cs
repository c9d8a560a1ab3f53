/*
 * Serializable description of one table column: its header name, width and alignment, a font
 * colour kept as separate alpha, red, green and blue bytes, and the IsDigit and UseType flags,
 * which AcadTableData's boolean AddColumn overload sets together. The ColumnInfo and
 * PropertyAttribute markers give Russian labels to Name, Width and Aligment only.
 */
using System;
using Galmeria.Reflection;
using Galmeria.Utils;


namespace Galmeria.Studio
{

    [Serializable()]
    public class AcadTableColumn
    {
        public AcadTableColumn()
        {
        }
        public AcadTableColumn(string name, double width, AcadTableAligment aligment)
        {
            Name = name;
            Width = width;
            Aligment = aligment;
        }
        /// <summary>
        /// This shortcut uses CENTER_ALIGMENT, unlike the parameterless constructor and the field
        /// default, which give LEFT_ALIGMENT.
        /// </summary>
        public AcadTableColumn(string name, double width)
            : this(name, width, AcadTableAligment.CENTER_ALIGMENT)
        {
        }
        [ColumnInfo(Name = "Имя", Width = 30, ColumnNumber = 1)]
        [PropertyAttribute(Text = "Имя", Category = "Характеристики")]
        public string Name { get { return _name; } set { _name = value; } }
        [ColumnInfo(Name = "Ширина", Width = 10, ColumnNumber = 2)]
        [PropertyAttribute(Text = "Ширина", Category = "Характеристики")]
        public double Width { get { return _width; } set { _width = value; } }
        [ColumnInfo(Name = "Выравнивание", Width = 30, ColumnNumber = 3)]
        [PropertyAttribute(Text = "Выравнивание", Category = "Характеристики")]
        public AcadTableAligment Aligment { get { return _aligment; } set { _aligment = value; } }
        /// <summary>
        /// Builds a new CwColor from the four channel bytes on every read; with the defaults that
        /// is alpha 255 and red, green and blue 0.
        /// </summary>
        public CwColor FontColor { get { return new CwColor(FontColorA, FontColorR, FontColorG, FontColorB); } }
        public byte FontColorB { get { return _fontColorB; } set { _fontColorB = value; } }
        public byte FontColorG { get { return _fontColorG; } set { _fontColorG = value; } }
        public byte FontColorR { get { return _fontColorR; } set { _fontColorR = value; } }
        public byte FontColorA { get { return _fontColorA; } set { _fontColorA = value; } }
        public bool IsDigit { get { return _isDigit; } set { _isDigit = value; } }
        public bool UseType { get { return _useType; } set { _useType = value; } }

        byte _fontColorB;
        byte _fontColorG;
        byte _fontColorR;
        bool _isDigit;
        bool _useType;
        string _name = "";
        double _width = 20;
        AcadTableAligment _aligment = AcadTableAligment.LEFT_ALIGMENT;
        byte _fontColorA = 255;
    }
}
