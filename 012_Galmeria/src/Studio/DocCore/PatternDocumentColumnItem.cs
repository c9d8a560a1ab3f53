using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.DocCore
{
    /// <summary>
    /// One column of the output document: its header text, whether it is output, and its width
    /// (a weight, pixels or millimetres, as the viewer is set).
    /// </summary>
    [ItemSerializable]
    public class PatternDocumentColumnItem : Item
    {
        private bool _visible = true;
        private int _width = 30;

        public PatternDocumentColumnItem()
        {
            Text = "Колонка";
            Image = Images.Column;
        }

        [ItemPropertySerializable]
        [PropertyOrder(1)]
        [Property(Text = "Имя")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [ItemPropertySerializable]
        [PropertyOrder(2)]
        [Property(Text = "Выводить")]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        [ItemPropertySerializable]
        [PropertyOrder(3)]
        [Property(Text = "Ширина")]
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>The field name the column has in a table written to the CAD drawing.</summary>
        [ItemPropertySerializable]
        [PropertyOrder(4)]
        [Property(Text = "Поле в CAD")]
        public string Tag { get; set; }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> items = new List<ContextMenuCommandItem>();
            if (isReadOnly)
                return items;
            ContextMenuCommandItem remove = new ContextMenuCommandItem("Удалить колонку");
            remove.Image = Images.Delete;
            remove.ClickDelegate = eventArgs => Parent.Children.Remove(this);
            remove.DisplayStyle = ItemDisplayStyle.Image;
            items.Add(remove);
            return items;
        }
    }
}
