namespace Contracts.Sms
{
    /// <summary>
    /// The send sms command.
    /// </summary>
    public class SendSmsCommand
    {
        /// <summary>
        /// The number format is not checked here.
        /// </summary>
        public string Number { get; set; }

        public string Message { get; set; }
    }
}
