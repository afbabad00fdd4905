/*
 * Matches CreateNotesPanicCommand's shape: a PleaseCallId, note text and a notes list that starts
 * null.
 */
using System.Collections.Generic;

namespace Contracts.PleaseCallNote
{
    public class CreatePleaseCallNoteCommand
    {
        public string PleaseCallId { get; set; }
        public string Note { get; set; }

        public virtual List<PleaseCallNote> PleaseCallNotes { get; set; }
    }
}
