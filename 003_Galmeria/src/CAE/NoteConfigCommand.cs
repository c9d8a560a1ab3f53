/*
 * Always-enabled studio command opening the note configuration, without the exception logging
 * CW_NOTE_CONFIG adds.
 */
using Galmeria.Studio.Commands;

namespace Galmeria.CAE
{
    class NoteConfigCommand : StudioCommand
    {
        public override bool Enabled
        {
            get { return true; }
        }
        public override void Do()
        {
            CaeModule.NoteService.ShowConfig();
        }
    }
}
