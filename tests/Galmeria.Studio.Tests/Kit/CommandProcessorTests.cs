/*
 * Drives CommandProcessor.ExecuteCommand with a stub command that counts its Do calls and can run
 * a callback, then checks the processor's recorded Commands and its IsBusy flag. A command with
 * Supported or Enabled false is neither run nor recorded. A command started from inside another is
 * run and recorded too. Busy is set during Do and cleared afterwards, even when Do throws, and a
 * throwing command is not recorded.
 */
using Galmeria.Studio.Commands;
using Galmeria.Studio.Core;
using Xunit;

namespace Galmeria.Studio.Tests.Kit
{
    public class CommandProcessorTests
    {
        public CommandProcessorTests()
        {
            // The platform is registered before this class touches the Kit (see StudioPlatform).
            Galmeria.Studio.Tests.Base.StudioPlatform.EnsureRegistered();
        }

        /// <summary>
        /// Stub command whose Supported and Enabled default to true, so a plain instance passes the
        /// processor's checks; OnDo lets a test run code inside Do, such as a nested ExecuteCommand
        /// or a throw.
        /// </summary>
        private class TestCommand : ICommand
        {
            public object Target { get; set; }
            public bool Supported { get; set; } = true;
            public bool Enabled { get; set; } = true;
            public int DoCount;
            public System.Action OnDo;

            public void Do()
            {
                DoCount++;
                if (OnDo != null) OnDo();
            }
        }

        [Fact]
        public void ExecuteCommand_RunsAndRecordsTheCommand()
        {
            var processor = new CommandProcessor();
            var command = new TestCommand();

            processor.ExecuteCommand(command);

            Assert.Equal(1, command.DoCount);
            Assert.Same(command, processor.Commands[0]);
        }

        [Fact]
        public void ExecuteCommand_SkipsDisabledOrUnsupportedCommands()
        {
            var processor = new CommandProcessor();
            var disabled = new TestCommand { Enabled = false };
            var unsupported = new TestCommand { Supported = false };

            processor.ExecuteCommand(disabled);
            processor.ExecuteCommand(unsupported);

            Assert.Equal(0, disabled.DoCount + unsupported.DoCount);
            Assert.Equal(0, processor.Commands.Count);
        }

        [Fact]
        public void ExecuteCommand_IsBusyWhileRunning_AndRunsNestedCommands()
        {
            var processor = new CommandProcessor();
            var inner = new TestCommand();
            bool busyInside = false;
            var outer = new TestCommand();
            // The outer command reads IsBusy from inside its own Do, then starts the inner command
            // while the processor is still busy.
            outer.OnDo = () => { busyInside = processor.IsBusy; processor.ExecuteCommand(inner); };

            processor.ExecuteCommand(outer);

            Assert.True(busyInside);
            Assert.False(processor.IsBusy);
            Assert.Equal(1, inner.DoCount);
            // Both the outer command and the nested inner one are recorded, giving a count of 2.
            Assert.Equal(2, processor.Commands.Count);
        }

        [Fact]
        public void ExecuteCommand_ReleasesBusyWhenTheCommandThrows()
        {
            var processor = new CommandProcessor();
            var failing = new TestCommand { OnDo = () => throw new System.InvalidOperationException() };

            Assert.Throws<System.InvalidOperationException>(() => processor.ExecuteCommand(failing));

            Assert.False(processor.IsBusy);
            // Nothing is recorded when Do throws, so a command is recorded only after its Do has
            // returned.
            Assert.Equal(0, processor.Commands.Count);
        }
    }
}
