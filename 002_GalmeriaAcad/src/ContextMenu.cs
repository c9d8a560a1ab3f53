/*
 * Declares context-menu command ids, two menu kinds, and the handler signature taking an object
 * type, command name and object ids.
 */
using System;

namespace Galmeria.Acad {  
  /// <summary>
  /// The ids run without gaps from 40000 to 40022. A new one after 40022 stays unique.
  /// </summary>
  public enum ContextMenuIndex {
    ID_PROPERTIES = 40000,
    ID_ATTRIBUTE = 40001,
    ID_NOTE = 40002,
    ID_SPEC_NOTE = 40003,
    ID_ROT_LEFT = 40004,
    ID_ROT_RIGHT = 40005,
    ID_ROT_180 = 40006,
    ID_ROTATE = 40007,
    ID_ROTATE_Z = 40008,
    ID_ROTATE_X = 40009,
    ID_ROTATE_Y = 40010,
    ID_INS_VERTEX = 40011,
    ID_REM_VERTEX = 40012,
    ID_BREAK_CONN = 40013,
    ID_PROP_ELEM = 40014,
    ID_NOTE_ELEM = 40015,
    ID_SPEC_NOTE_ELEM = 40016,
    ID_BREAK_ROOM = 40017,
    ID_COMPL_ROTATE_Z = 40018,
    ID_COMPL_ROTATE_X = 40019,
    ID_COMPL_ROTATE_Y = 40020,
    ID_MIRROR_X = 40021,
    ID_MIRROR_Y = 40022,
  }

    public enum ContextMnuCommandType {
      COMMON = 1,

      SERVICE = 2
    }

  public delegate void AcadMnuCommandDelegate(WiseObjectType objType, String cmdName, GlobalId[] objIds);
}
