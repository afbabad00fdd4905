/*
 * Breakdown note kinds: regular notes (0) or queries (1).
 */
namespace Contracts.BreakdownNotes
{
   public enum NoteType
    {
        Regular=0,
        Query=1
    }
}
