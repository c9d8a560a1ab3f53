/*
 * Data grid column whose cells are color editors bound to the column's Binding, used for both
 * display and editing. The column writes colors back to the row item by reflection, using the
 * binding path as the property name and converting the WPF Color to a CwColor. Pasted clipboard
 * text in the form of one prefix character followed by eight hex digits (AARRGGBB) is parsed into
 * a Color and written the same way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Galmeria.Wpf;
using CwColor = Galmeria.Utils.CwColor;

namespace Galmeria.Studio.WPF.DataGridObjects
{
    class DataGridColorButtonColumn : DataGridBoundColumn
    {
        
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var cp = new Galmeria.Wpf.PropertyGrid.Editors.ColorEditor();
            // The editor's selected color follows the column's Binding, so the cell shows the
            // bound property's current value.
            BindingOperations.SetBinding(cp, Microsoft.Windows.Controls.ColorPicker.SelectedColorProperty, Binding);
            cp.DisplayColorAndName = true;
            cp.SelectedColorChanged += (sender, e) =>
                                           {
                                               if(cp.IsOpen)
                                                SetValueToItem(dataItem,cp.SelectedColor);
                                           };
            

            return cp;
        }

        public DataTemplate CbTemplate { get; set; }

        /// <summary>
        /// Editing mode reuses the display element, so a cell looks and behaves the same whether or
        /// not it is being edited.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }
        /// <summary>
        /// Accumulates each hex digit times a power of 16, most significant first; for "1A" the
        /// result is 1*16 + 10 = 26.
        /// </summary>
        private byte GetValFromHex(string hexStr)
        {
            List<char> digits = new List<char>() {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 
                'A', 'B', 'C', 'D', 'E', 'F'};
            byte result = 0;
            int dimension = hexStr.Length - 1;
            foreach(char chr in hexStr)
            {
                result += (byte)((Math.Pow(16, dimension)) * digits.IndexOf(chr));
                --dimension;
            }
            return result;
        }

        /// <summary>
        /// Skips the first character and reads four two-digit groups as alpha, red, green and blue;
        /// "#FF102030" gives A=255, R=16, G=32, B=48. Text that is not a string or is shorter than
        /// nine characters is ignored.
        /// </summary>
        public override void OnPastingCellClipboardContent(object item, object cellContent)
        {
            byte[] argbVals = new byte[4];
            string clColor = cellContent as string;
            if (clColor == null || clColor.Length < 9)
                return;
            argbVals[0] = GetValFromHex(clColor.Substring(1, 2));
            argbVals[1] = GetValFromHex(clColor.Substring(3, 2));
            argbVals[2] = GetValFromHex(clColor.Substring(5, 2));
            argbVals[3] = GetValFromHex(clColor.Substring(7, 2));
            object val = null;
            val = Color.FromArgb(argbVals[0], argbVals[1], argbVals[2], argbVals[3]);
            SetValueToItem(item, val);
            // Passes the same binding as both old and new value after the reflective write.
            OnBindingChanged(Binding, Binding);
        }

        void SetValueToItem(object item, object val)
        {
            // The column's Binding must be a Binding with a path naming a writable property on the
            // item that accepts the converted CwColor.
            item.GetType().GetProperty((this.Binding as Binding).Path.Path).SetValue(item, CwColorConverter.Convert((Color)val), null);
        }
    }
}
