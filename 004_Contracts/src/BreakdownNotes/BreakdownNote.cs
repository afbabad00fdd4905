namespace Contracts.BreakdownNotes
{
    public class BreakdownNote
    {
    }

    public class BreakdownNoteViewModel : BreakdownNote
    {
    }
}
