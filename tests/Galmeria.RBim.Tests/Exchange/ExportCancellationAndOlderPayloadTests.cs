/*
 * Covers two export edge cases on top of ExportTests.SmallModel. The first is a cancellation
 * requested from inside the progress callback while the export is running. The second is JSON in
 * which an element carries only the older single GraphicId field. CancellingProgress links the
 * progress bar to the token source, so the export's own progress update triggers the cancel.
 */
using System.ComponentModel;
using System.Threading;
using Galmeria.RbimExchange.Export.Extensions;
using Galmeria.RbimExchange.Import.ProgressWindow;
using Galmeria.RbimSerializer;

namespace Galmeria.RBim.Tests.Exchange
{
    /// <summary>Cases for parts 017-019: cancelling an export, and reading an older payload.</summary>
    public class ExportCancellationAndOlderPayloadTests
    {
        /// <summary>Cancels the export when the bar reaches the given step.</summary>
        private sealed class CancellingProgress : IProgressBar
        {
            private readonly CancellationTokenSource _source;
            private readonly int _cancelAt;
            private int _value;

            public CancellingProgress(CancellationTokenSource source, int cancelAt)
            {
                _source = source;
                _cancelAt = cancelAt;
            }

            /// <summary>
            /// Cancels only when the value being set equals _cancelAt. The second test passes -1, a
            /// step the progress is not expected to reach.
            /// </summary>
            public int Value
            {
                get { return _value; }
                set
                {
                    _value = value;
                    if (_value == _cancelAt)
                        _source.Cancel();
                }
            }

            public string Message { get; set; }
            public event PropertyChangedEventHandler PropertyChanged;
        }

        [Fact]
        public void AnExportCancelledWhileTheLastLevelIsConvertedGivesNoModel()
        {
            using (var source = new CancellationTokenSource())
            {
                // The full export of this model ends at step 2 (see ExportTests). Cancelling at
                // step 1 stops it part-way through, and the result is null.
                Assert.Null(ExportTests.SmallModel().ToSerializableModel(new CancellingProgress(source, 1), source.Token));
            }
        }

        [Fact]
        public void AnOlderPayloadWithOnlyTheSingleGraphicIdIsRead()
        {
            var formatter = new ModelFormatter();
            var json = formatter.Serialize(ExportTests.SmallModel().ToSerializableModel(new CancellingProgress(new CancellationTokenSource(), -1), CancellationToken.None));
            // Swaps the current pair of fields for the older single field. The NotEqual check
            // proves the replacement matched; otherwise the test would read the unchanged JSON.
            var older = json.Replace("\"GraphicId\":0,\"GraphicIds\":[1]", "\"GraphicId\":1");
            Assert.NotEqual(json, older);

            var element = formatter.Deserialize(older).Building.Levels[0].Elements[0];

            Assert.Equal("E1", element.Id);
            // The older single GraphicId is read without error but yields no entries in
            // GraphicIds.
            Assert.Empty(element.GraphicIds);
        }
    }
}
