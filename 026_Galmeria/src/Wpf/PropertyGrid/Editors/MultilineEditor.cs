/*
 * User control that wraps a multi-line text editor and its tooltip. On Loaded it subscribes to the
 * IsOpen changes of both through DependencyPropertyDescriptor, and on Unloaded it removes those
 * subscriptions. When the dropdown opens, its width is raised to at least the control's width, and
 * an open tooltip is closed while the dropdown is open. Dropdown height and width are exposed with
 * the SaveUserSetting attribute.
 */
using System;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;
using Galmeria.Utils;
using Microsoft.Windows.Controls;

namespace Galmeria.Wpf.PropertyGrid.Editors
{
    /// <summary>
    /// Interaction logic for MultilineEditor.xaml
    /// </summary>
    public partial class MultilineEditor : UserControl
    {
        #region Основные методы

        public MultilineEditor()
        {
            DiagnosticsService.AddRef(this);
            InitializeComponent();

            //Можно получить значение этого свойства. В дальнейшем это будет полезно
            //для восстановления состояния редактора (ширины)
            var dpd = DependencyPropertyDescriptor.FromProperty(MultiLineTextEditor.DropDownWidthProperty, typeof(MultiLineTextEditor));
            // The default comes from the dependency property's metadata, so the width getter has a
            // number to return when the editor's width is NaN.
            _defW = (double)dpd.Metadata.DefaultValue;
        }

        /// <summary>
        /// Subscribes only when the descriptor was found, and counts each subscription.
        /// </summary>
        private static void AttachEventHandlers(DependencyPropertyDescriptor dpd, DependencyObject toolTip,
                                                EventHandler toolTipOpenedChanged)
        {
            if (dpd != null)
            {
                dpd.AddValueChanged(toolTip, toolTipOpenedChanged);
                _eventHandlersCount++;
            }
        }

        /// <summary>
        /// Static, so it counts across all instances: each load adds up to two and each unload
        /// removes up to two.
        /// </summary>
        private static int _eventHandlersCount;
        private double _defW;

        private void IsOpenPropertyChanged(object sender, EventArgs eventArgs)
        {
            if (multilineEditor != null && multilineEditor.IsOpen)
            {
                // For an ActualWidth of 300 and a DropDownWidth of 250, the dropdown gets 300; a
                // wider saved width is kept.
                multilineEditor.DropDownWidth = this.ActualWidth > DropDownWidth ? this.ActualWidth : DropDownWidth;
            }
        }

        private void ToolTipOpenedChanged(object sender, EventArgs eventArgs)
        {
            // Keeps the tooltip from showing over the open dropdown.
            if (toolTip.IsOpen && multilineEditor.IsOpen)
            {
                toolTip.IsOpen = false;
            }
        }

        #endregion Основные методы

        #region Свойства

        [SaveUserSetting]
        public double DropDownHeight
        {
            get { return multilineEditor.DropDownHeight; }
            set { multilineEditor.DropDownHeight = value; }
        }

        [SaveUserSetting]
        public double DropDownWidth
        {
            get
            {
                // NaN means no width has been set, so the metadata default is reported instead.
                if (Double.IsNaN(multilineEditor.DropDownWidth))
                {
                    return _defW;
                }
                return multilineEditor.DropDownWidth;
            }
            set { multilineEditor.DropDownWidth = value; }
        }

        #endregion Свойства


        /// <summary>
        /// AddValueChanged keeps the handler, and so this control, referenced until it is removed,
        /// which is why each Loaded subscription is undone here.
        /// </summary>
        private void MultilineEditor_OnUnloaded(object sender, RoutedEventArgs e)
        {
            var dpd = DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.ToolTip.IsOpenProperty, typeof(ToolTip));
            if (dpd != null)
            {
                dpd.RemoveValueChanged(toolTip, ToolTipOpenedChanged);
                _eventHandlersCount--;

            }
            var dpd1 = DependencyPropertyDescriptor.FromProperty(MultiLineTextEditor.IsOpenProperty, typeof(MultiLineTextEditor));
            if (dpd1 != null)
            {
                dpd1.RemoveValueChanged(multilineEditor, IsOpenPropertyChanged);
                _eventHandlersCount--;
            }

        }

        private void MultilineEditorLoaded(object sender, RoutedEventArgs e)
        {
            var dpd = DependencyPropertyDescriptor.FromProperty(System.Windows.Controls.ToolTip.IsOpenProperty, typeof(ToolTip));
            AttachEventHandlers(dpd, toolTip, ToolTipOpenedChanged);

            var dpd1 = DependencyPropertyDescriptor.FromProperty(MultiLineTextEditor.IsOpenProperty, typeof(MultiLineTextEditor));
            AttachEventHandlers(dpd1, multilineEditor, IsOpenPropertyChanged);
        }
    }
}
