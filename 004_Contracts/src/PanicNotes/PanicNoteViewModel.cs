/*
 * Extends PanicNote with FullName, Cell and a Resolved flag.
 */
namespace Contracts.PanicNotes
{
    public class PanicNoteViewModel : PanicNote
    {
        public string FullName { get; set; }
        public string Cell { get; set; }
        public bool Resolved { get; set; }
    }
}
