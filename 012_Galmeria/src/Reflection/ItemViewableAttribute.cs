/*
 * Marks an item member as viewable, carrying a read-only flag and an editor type.
 */
using System;

namespace Galmeria.Reflection
{
  public class ItemViewableAttribute : ItemAttribute
  {
    public bool ReadOnly { get; set; }

    /// <summary>
    /// Редактор типа
    /// </summary>
    public Type Editor { get; set; }
  }
}
