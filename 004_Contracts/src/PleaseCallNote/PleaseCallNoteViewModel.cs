/*
 * Extends PleaseCallNote with FullName and Resolved, without PanicNoteViewModel's Cell.
 */
namespace Contracts.PleaseCallNote
{
    public class PleaseCallNoteViewModel : PleaseCallNote
    {
        public string FullName { get; set; }
        public bool Resolved { get; set; }
    }
}
