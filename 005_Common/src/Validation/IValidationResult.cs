namespace Common.Validation
{
    public interface IValidationResult
    {
        string MemberName { get; }
        string Message { get; }
        bool WarningOnly { get; }
    }
}
