/*
 * Picks the data template for toolbar items. Every item is cast to PropertyGridButtonCommandItem,
 * so other item types throw, and ButtonTemplate is returned.
 */
using System.Windows;
using Galmeria.Studio.Forms;

namespace Galmeria.Studio.WPF.PropertyGrid
{
    public class ToolbarItemTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        public DataTemplate SeparatorTemplate { get; set; }
        public DataTemplate ButtonTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            PropertyGridButtonCommandItem commandItem = (PropertyGridButtonCommandItem)item;
            return ButtonTemplate;
        }
    }
}
