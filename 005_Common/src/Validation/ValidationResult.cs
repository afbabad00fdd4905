namespace Common.Validation
{
    public class ValidationResult : IValidationResult
    {
        public ValidationResult() { }

        public ValidationResult(string message)
        {
            Message = message;
        }

        public ValidationResult(string memberName, string message)
        {
            MemberName = memberName;
            Message = message;
        }

        public string MemberName { get; set; }
        public string Message { get; set; }
        public bool WarningOnly { get; set; }

        public override string ToString() => MemberName == null ? Message : $"{MemberName}: {Message}";
    }
}
