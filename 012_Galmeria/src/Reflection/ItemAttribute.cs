using System;
using Galmeria.Studio;

namespace Galmeria.Reflection
{
  /// <summary>
  /// Base of the attributes that describe an item, a property or a column for the tree, the
  /// property grid and the serializer. The texts are objects: a plain string, or an enum member
  /// whose text ResourceExtractor.ExtractString reads from the resources of the enum's assembly.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
  public class ItemAttribute : Attribute
  {
    private bool _visible = true;

    /// <summary>
    /// The texts are empty until set, so ResourceExtractor.ExtractString can read any of them.
    /// </summary>
    public object Name { get; set; } = string.Empty;

    public object Text { get; set; } = string.Empty;

    public object Category { get; set; } = string.Empty;

    public object Description { get; set; } = string.Empty;

    public object Tab { get; set; } = string.Empty;

    /// <summary>
    /// An image key (an enum member of one of the Images enums).
    /// </summary>
    public object Icon { get; set; }

    public object IconSmall { get; set; }

    /// <summary>
    /// Shown unless set to false.
    /// </summary>
    public bool Visible
    {
      get { return _visible; }
      set { _visible = value; }
    }

    /// <summary>
    /// The application types the member is shown in (null: all of them), and those it is hidden
    /// in; the same rules as Item.IsApplicationVisible.
    /// </summary>
    public ApplicationTypeEnum[] Application { get; set; }

    public ApplicationTypeEnum[] ExceptApplication { get; set; }
  }
}
