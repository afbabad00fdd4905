using System;
using Common.Data;

namespace Common.Push.Contracts.Pushing
{
    public class PushModelAttempt : IdentityModel<Guid>
    {
        public virtual PushModel PushModel { get; set; }

        public DateTimeOffset AttemptedOn { get; set; }

        public DateTimeOffset? CompletedOn { get; set; }

        /// <summary>
        /// Starts as true, so a new attempt reads as successful unless changed.
        /// </summary>
        public bool? Success { get; set; } = true;

        /// <summary>
        /// Null text reads back as no exception; text that fails to read yields a new Exception.
        /// </summary>
        private string _Exception
        {
            get => this.GetSerialized(() => Exception);
            set => this.SetSerialized<Exception>(value, v => Exception = value is null ? null : v);
        }

        public Exception Exception { get; set; }
    }
}
