/*
 * Holds a fixed set of twelve text style names as static properties, each returning a string equal
 * to its own identifier. Callers can read these names but not change them, because each backing
 * field is private and only a getter is exposed.
 */
namespace Galmeria.SCS
{
  public class CwTextStyles
  {

    /// <summary>
    /// Static but not readonly; nothing in this class writes to these fields after initialization,
    /// so each getter returns its initial value.
    /// </summary>
    private static string _EQUIP_CONT_STYLE = "EQUIP_CONT_STYLE";
    public static string EQUIP_CONT_STYLE
    {
      get { return _EQUIP_CONT_STYLE; }
    }

    private static string _EQUIP_HEAD_STYLE = "EQUIP_HEAD_STYLE";
    public static string EQUIP_HEAD_STYLE
    {
      get { return _EQUIP_HEAD_STYLE; }
    }

    private static string _DOCSLIST_CONT_STYLE = "DOCSLIST_CONT_STYLE";
    public static string DOCSLIST_CONT_STYLE
    {
      get { return _DOCSLIST_CONT_STYLE; }
    }

    private static string _DOCSLIST_HEAD_STYLE = "DOCSLIST_HEAD_STYLE";
    public static string DOCSLIST_HEAD_STYLE
    {
      get { return _DOCSLIST_HEAD_STYLE; }
    }

    private static string _DRAWINGSLIST_CONT_STYLE = "DRAWINGSLIST_CONT_STYLE";
    public static string DRAWINGSLIST_CONT_STYLE
    {
      get { return _DRAWINGSLIST_CONT_STYLE; }
    }

    private static string _DRAWINGSLIST_HEAD_STYLE = "DRAWINGSLIST_HEAD_STYLE";
    public static string DRAWINGSLIST_HEAD_STYLE
    {
      get { return _DRAWINGSLIST_HEAD_STYLE; }
    }

    private static string _ROOM_EXPLICATION_CONT_STYLE = "ROOM_EXPLICATION_CONT_STYLE";
    public static string ROOM_EXPLICATION_CONT_STYLE
    {
      get { return _ROOM_EXPLICATION_CONT_STYLE; }
    }

    private static string _ROOM_EXPLICATION_HEAD_STYLE = "ROOM_EXPLICATION_HEAD_STYLE";
    public static string ROOM_EXPLICATION_HEAD_STYLE
    {
      get { return _ROOM_EXPLICATION_HEAD_STYLE; }
    }

    private static string _TEXT_STYLE = "TEXT_STYLE";
    public static string TEXT_STYLE
    {
      get { return _TEXT_STYLE; }
    }

    private static string _CIRCLE_TEXT_STYLE = "CIRCLE_TEXT_STYLE";
    public static string CIRCLE_TEXT_STYLE
    {
      get { return _CIRCLE_TEXT_STYLE; }
    }

    private static string _TABLE_TEXT_STYLE = "TABLE_TEXT_STYLE";
    public static string TABLE_TEXT_STYLE
    { 
      get {return _TABLE_TEXT_STYLE;}
    }

    /// <summary>
    /// Unlike the others, this name has no STYLE suffix, but its value still equals its identifier.
    /// </summary>
    private static string _SHELL_SCHEMA_GEN = "SHELL_SCHEMA_GEN";
    public static string SHELL_SCHEMA_GEN
    {
      get { return _SHELL_SCHEMA_GEN; }
    }
  }
}
