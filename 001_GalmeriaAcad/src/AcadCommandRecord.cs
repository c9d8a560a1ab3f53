/*
 * Immutable record that pairs a command's class name and command name with the callback to run and
 * its command type. Every value is fixed by the constructor and read through getter-only
 * properties.
 */
using System;

namespace Galmeria.Acad
{

    // ======================================================
    //  Record For Command
    // ------------------------------------------------------

    public class AcadCommandRecord
    {
        string cmdClassNameVal;
        string cmdNameVal;
        AcadCommandDelegate cmdCallbackVal;
        AcadCommandTypeEnum cmdTypeVal;

        /// <summary>
        /// No argument is checked, so a null name or callback is stored as given and only shows up
        /// when a caller uses it.
        /// </summary>
        public AcadCommandRecord(string cmdClassName, String cmdName, AcadCommandDelegate cmdExecute, AcadCommandTypeEnum cmdType)
        {
            cmdClassNameVal = cmdClassName;
            cmdNameVal = cmdName;
            cmdCallbackVal = cmdExecute;
            cmdTypeVal = cmdType;
        }
        public String CmdClassName { get { return cmdClassNameVal; } }
        public String CmdName { get { return cmdNameVal; } }
        public AcadCommandDelegate CmdExecute { get { return cmdCallbackVal; } }
        public AcadCommandTypeEnum CmdType { get { return cmdTypeVal; } }
        
    }
}
