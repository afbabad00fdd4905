/*
 * Carries PanicId and Note text, plus a PanicNotes list that starts null.
 */
using System.Collections.Generic;

namespace Contracts.PanicNotes
{
    public class CreateNotesPanicCommand
    {
        public string PanicId { get; set; }
        public string Note { get; set; }

        public virtual List<PanicNote> PanicNotes { get; set; }
    }
}
