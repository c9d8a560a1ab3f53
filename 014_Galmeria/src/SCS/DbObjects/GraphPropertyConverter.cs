using System;
using System.ComponentModel;
using System.Globalization;

namespace Galmeria.SCS.DbObjects
{
  /// <summary>
  /// Shows a graph kept as XML text (the tray's load graph) in the property grid by whether it is
  /// set, not as its XML.
  /// </summary>
  public class GraphPropertyConverter : StringConverter
  {
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string))
        return string.IsNullOrEmpty(value as string) ? "(не задан)" : "(график)";
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }
}
