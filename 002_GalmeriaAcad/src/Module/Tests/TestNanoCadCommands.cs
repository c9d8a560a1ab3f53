/*
 * Checks that each command listed in the nApp.cfg file is declared as modal or session in the same
 * way as its registered command record. The file is read from two directories above the current
 * directory. Each section header under [\configman\commands\ gives a command name, and the line
 * right after it supplies a two-character cmdtype value. Mismatches are reported and counted, and
 * the test passes only with zero errors.
 */
using System;
using System.Linq;

using Galmeria.Studio.UnitTest;

using Galmeria.Studio;
using Galmeria.Studio.Utils;

using System.IO;

namespace Galmeria.Acad.Module.Tests
{
    [CwTestClass]
    public class TestNanoCadCommands
    {
        private const string FileName = "nApp.cfg";

        private int _commandsChecked;
        private int _commandsErrors;

        [CwTest]
        public void CheckCommands()
        {
            // the commands are taken from the "nApp.cfg" file

            string path = Path.Combine(Environment.CurrentDirectory, @"..\..\", FileName);
            // A missing file produces only a message and returns before any assertion, so the test
            // does not fail.
            if (!File.Exists(path))
            {
                Assert.Message(new TestMessage(string.Format("File {0} not found", path), TestMessageType.Normal));
                return;
            }

            // The counters are instance fields, so they are reset at the start of each run.
            _commandsChecked = 0;
            _commandsErrors = 0;

            using (var sr = new StreamReader(path))
            {
                while (!sr.EndOfStream)
                {
                    string str = sr.ReadLine();
                    if (string.IsNullOrEmpty(str))
                        continue;

                    // The prefix match ignores case, and the name is the text between the prefix
                    // and the last character, so "[\configman\commands\MYCMD]" gives "MYCMD".
                    if (str.ToLower().StartsWith(@"[\configman\commands\".ToLower()))
                    {
                        string commandName = str.Substring(@"[\configman\commands\".Length,
                            str.Length - @"[\configman\commands\".Length - 1);

                        // CheckCommand reads the next line from the same reader, so the outer loop
                        // never examines that line as a header.
                        CheckCommand(commandName, sr);
                    }
                }

                Assert.Message(new TestMessage(string.Format("{0} commands checked", _commandsChecked), TestMessageType.Normal));

                if (_commandsErrors > 0)
                {
                    Assert.Message(new TestMessage(string.Format("{0} errors", _commandsErrors), TestMessageType.Normal));
                }

                Assert.True(_commandsErrors == 0);
            }
        }

        private void CheckCommand(string commandName, StreamReader reader)
        {
            if (reader.EndOfStream)
                return;

            // Only the line right after the header is examined; if it is blank, the command is
            // skipped and not counted.
            string str = reader.ReadLine();
            if (string.IsNullOrEmpty(str))
                return;

            bool isModal;
            string type = GetCommandType(str, out isModal);

            // The lookup uses the upper-cased name; commands with no record are skipped and not
            // counted.
            AcadCommandRecord commandRec = ToolwareModule.AcadServices.Commands.getCommandRecord(commandName.ToUpper());
            if (commandRec == null)
                return;

            // A command passes when a modal record type pairs with "i1" or a session record type
            // pairs with any other value.
            if ((commandRec.CmdType == AcadCommandTypeEnum.ModalInquir || commandRec.CmdType == AcadCommandTypeEnum.ModalNoActivateDoc)
                && isModal
                || (commandRec.CmdType == AcadCommandTypeEnum.SessionInquir || commandRec.CmdType == AcadCommandTypeEnum.SessionNoActivateDoc)
                && !isModal)
            {
                Assert.Message(new TestMessage(string.Format("{0} is OK", commandName), TestMessageType.Info));
            }
            else
            {
                // The error shows the config value and the kind the record expects.
                Assert.Message(new TestMessage(
                    string.Format("{0} ({1} for {2} command)", commandName, type,
                        commandRec.CmdType == AcadCommandTypeEnum.ModalInquir || commandRec.CmdType == AcadCommandTypeEnum.ModalNoActivateDoc ? "modal" : "session"),
                    TestMessageType.Error));
                ++_commandsErrors;
            }
            ++_commandsChecked;
        }

        private string GetCommandType(string paramStr, out bool isModal)
        {
            int ind = paramStr.ToLower().IndexOf("|cmdtype=");
            // The two characters right after the marker are taken, for example "i1" from
            // "|cmdtype=i1".
            string curStr = paramStr.Substring(ind + "|cmdtype=".Length, 2);
            // Only "i1" counts as modal; a value such as "i0" is treated as session.
            isModal = (curStr == "i1");
            return curStr;
        }
    }
}
