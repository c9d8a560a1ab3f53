/*
 * Setting item describing a system layer: name, color, print flag and line weight, plus category
 * and description columns for display. The color is kept both as a CwColor and as three int
 * components. Setting LayerColor refreshes the components, while setting any single component
 * rebuilds LayerColor from all three, so the components can be assigned one at a time. Attributes
 * expose the members to UgoProperty handling, grid columns and property editors. SettingName
 * returns the category, and ToString returns the layer name.
 */
using System;
using Galmeria.Utils;
using System.ComponentModel;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.WPF.PropertyGrid;

namespace Galmeria.Acad
{
    /// <summary>
    /// Системные слои.
    /// </summary>
    [UgoTypeAttribute(104, Text = "AcadSystemLayer", Version = 0, IsDo = true)]
    public class AcadSystemLayer : ISettingItem
    {
        /// <summary>
        /// Matches Version = 0 in the UgoType attribute on the class.
        /// </summary>
        public const int version = 0;

        private int _colorR;
        private int _colorG;
        private int _colorB;
        private CwColor _color;
        private string _descName = "";
        private string _categoryName = "";
        private string _name = "";
        private bool _isPrintable = true;
        private LineWeigh _lineWeigh = LineWeigh.Default;

        /// <summary>
        /// Leaves the field defaults: empty names, printable, LineWeigh.Default and the default
        /// color.
        /// </summary>
        public AcadSystemLayer()
        {
        }

        /// <summary>
        /// Line weight stays LineWeigh.Default.
        /// </summary>
        public AcadSystemLayer(string lName, CwColor lColor)
        {
            LayerName = lName;
            LayerColor = lColor;
            IsPrintable = true;
        }

        public AcadSystemLayer(string lName, CwColor lColor, bool isPrintable, LineWeigh lWeigh)
        {
            LayerName = lName;
            LayerColor = lColor;
            IsPrintable = isPrintable;
            LineWeigh = lWeigh;
        }

        /// <summary>
        /// CategoryName and DescName are not copied and stay empty in the new instance.
        /// </summary>
        public AcadSystemLayer(AcadSystemLayer layer)
        {
            LayerName = layer.LayerName;
            LayerColor = layer.LayerColor;
            IsPrintable = layer.IsPrintable;
            LineWeigh = layer.LineWeigh;
        }

        #region свойства

        [UgoProperty]
        [ColumnInfo(Name = "LayerName", Text = "Имя слоя", ColumnNumber = 1, Editor = typeof(CorrectNamesEditor))]
        [Property(Text = "1. Имя слоя", TypeConverter = typeof(LayersConverter))]
        public string LayerName
        {
            set
            {
                // Surrounding spaces are dropped, so " Walls " is stored as "Walls"; null stays
                // null.
                _name = value == null ? null : value.Trim();
            }
            get
            {
                return _name;
            }

        }

        [UgoProperty]
        public int ColorR
        {
            get
            {
                // Reads from LayerColor, so the value returned is the one left after the byte
                // conversion in the setter.
                return LayerColor.R;
            }
            set
            {
                // The byte cast keeps only the low 8 bits in the default unchecked context. For
                // example, 300 becomes 44 in the color, while _colorR still holds 300 until
                // LayerColor is set again.
                _colorR = value;
                LayerColor = new CwColor((byte)_colorR, (byte)_colorG, (byte)_colorB);
            }
        }

        [UgoProperty]
        public int ColorG
        {
            get
            {
                return LayerColor.G;
            }
            set
            {
                _colorG = value;
                LayerColor = new CwColor((byte)_colorR, (byte)_colorG, (byte)_colorB);
            }
        }

        [UgoProperty]
        public int ColorB
        {
            get
            {
                return LayerColor.B;
            }
            set
            {
                _colorB = value;
                LayerColor = new CwColor((byte)_colorR, (byte)_colorG, (byte)_colorB);
            }
        }

        [Property(Text = "2. Цвет")]
        [ColumnInfo(Name = "LayerColor", Text = "Цвет", ColumnNumber = 2)]
        public CwColor LayerColor
        {
            get
            {
                return _color;
            }
            set
            {
                // Keeps the three component fields in step, so a later single-component set
                // rebuilds from the current color.
                _color = value;
                _colorR = value.R;
                _colorG = value.G;
                _colorB = value.B;
            }
        }

        [UgoProperty]
        [Property(Text = "3. Выводить на печать")]
        [ColumnInfo(Name = "IsPrintable", Text = "Выводить на печать", ColumnNumber = 3)]
        public bool IsPrintable
        {
            set
            {
                _isPrintable = value;
            }
            get
            {
                return _isPrintable;
            }
        }

        [UgoProperty]
        [Property(Text = "4. Толщина линий")]
        [ColumnInfo(Name = "LineWeigh", Text = "Толщина линий", ColumnNumber = 4)]
        public LineWeigh LineWeigh
        {
            set
            {
                _lineWeigh = value;
            }
            get
            {
                return _lineWeigh;
            }
        }

        /// <summary>
        /// Hidden, read-only column; its value also serves as SettingName.
        /// </summary>
        [ColumnInfo(Name = "CategoryName", Text = "Name", ColumnNumber = 5, ReadOnly = true, Visible = false)]
        public string CategoryName
        {
            set
            {
                _categoryName = value;
            }
            get
            {
                return _categoryName;
            }
        }

        /// <summary>
        /// Column 0, so the description is shown first and cannot be edited.
        /// </summary>
        [ColumnInfo(Name = "DescName", Text = "Объекты", ColumnNumber = 0, ReadOnly = true)]
        public string DescName
        {
            set
            {
                _descName = value;
            }
            get
            {
                return _descName;
            }
        }

        #endregion

        #region Переопределенные методы

        public override string ToString()
        {
            return LayerName;
        }

        #endregion

        public string SettingName
        {
            get { return CategoryName; }
        }
    }
}
