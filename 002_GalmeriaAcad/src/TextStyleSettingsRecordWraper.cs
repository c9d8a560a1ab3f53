/*
 * Wraps a text style settings record for grid and property display. Every instance property reads
 * and writes straight through to the record, and the attributes give column order, headers, labels
 * and read-only state. The list of style names comes from TextStyleMgr, a static field shared by
 * all wrappers, which stays empty until a manager is assigned.
 */
using System.Collections.Generic;
using Galmeria.Studio;
using Galmeria.Studio.DocCore;
using Galmeria.Design;
using Galmeria.Reflection;

namespace Galmeria.Acad {
  public class TextStyleSettingsRecordWraper {
    private readonly TextStyleSettingsRecord _record;

    public static ITextStylesMgr TextStyleMgr;

    /// <summary>
    /// The record is stored without a null check. A null record makes every property access throw.
    /// </summary>
    public TextStyleSettingsRecordWraper(TextStyleSettingsRecord record) {
      Utils.DiagnosticsService.AddRef(this);
      _record = record;
    }

    public TextStyleSettingsRecord Record {
      get { return _record; }
    }

    public string Name {
      get { return Record.Name; }
      set { Record.Name = value; }
    }

    [PropertyOrder(101)]
    [ColumnInfo(Name = "Назначение", ColumnNumber = 0, ReadOnly = true)]
    [PropertyAttribute(Text = "Назначение", ReadOnly = true)]
    public string Description {
      get { return Record.Description; }
      set { Record.Description = value; }
    }

    [ColumnInfo(Name = "Стиль текста", ColumnNumber = 1, ReadOnly = true)]
    [PropertyOrder(102)]
    [PropertyAttribute(Text = "Стиль текста", TypeConverter = typeof(ValueListStaticConverter<string, TextStyleSettingsRecordWraper>))]
    public string StyleName {
      get { return Record.StyleName; }
      set { Record.StyleName = value; }
    }

    /// <summary>
    /// Builds a new list on each read. With no manager set, it returns an empty list rather than
    /// null.
    /// </summary>
    public static List<string> StyleNameValues {
      get {
        List<string> result = new List<string>();
        if (TextStyleMgr == null) return result;

        result.AddRange(TextStyleMgr.GetDbTextStyles());

        return result;
      }
    }

    [PropertyOrder(103)]
    [ColumnInfo(Name = "Высота текста", ColumnNumber = 2)]
    [PropertyAttribute(Text = "Высота текста")]
    public double Size {
      get { return Record.Size; }
      set { Record.Size = value; }
    }
  }
}
