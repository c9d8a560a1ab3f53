/*
 * Tree item with a fixed image whose Name and Text are overridden only to attach display captions
 * for the property editor, and whose ToString returns Text.
 */
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UI;

namespace Galmeria.Data
{
  class EnumItem : ItemComposite
  {
    public EnumItem()
    {
      Image = Platform.Images.MprCls;
    }

    [Property(Text = "Имя")]
    public override string Name
    {
      get
      {
        return base.Name;
      }
      set
      {
        base.Name = value;
      }
    }

    [Property(Text = "Наименование")]
    public override string Text
    {
      get
      {
        return base.Text;
      }
      set
      {
        base.Text = value;
      }
    }

    public override string ToString()
    {
      return Text;
    }
  }
}
