/*
 * Tracks whether a command is running and on which drawing. StartCommand records the current
 * drawing's name, EndCommand clears both values, and CheckIsCommandStarted reports the flag.
 */
using Galmeria.Utils;

namespace Galmeria.Acad
{
    [CwSingletone(Iface = typeof(ICadCommandChecker))]
    public class CadCommandChecker : ICadCommandChecker
    {
        private bool _isCommandStarted;
        private string _paperName;
        public void StartCommand()
        {
            _isCommandStarted = true;
            _paperName = ToolwareModule.AcadServices.Documents.getCurrentDwg();
        }

        public void EndCommand()
        {
            _isCommandStarted = false;
            _paperName = string.Empty;
        }

        public bool CheckIsCommandStarted(bool showWarning)
        {
            // The console warning naming the drawing is printed only when asked for and a command
            // is active.
            if (showWarning&&_isCommandStarted)
                ToolwareModule.AcadServices.HighlightService.acadConsolePrint(string.Format("Активна команда на другом плане: \"{0}\"",_paperName));
            return _isCommandStarted;
        }
    }
}
