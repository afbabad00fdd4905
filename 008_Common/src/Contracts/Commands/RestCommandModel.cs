using System;
using System.Collections.Generic;
using Common.Data;
using Newtonsoft.Json.Linq;

namespace Common.Contracts.Commands
{
    /// <summary>
    /// A command kept in the local queue until it is sent to its REST API; a raw request keeps its
    /// own address, method and content instead of a command instance.
    /// </summary>
    public class RestCommandModel : IdentityModel<Guid>
    {
        public RestCommandModel()
        {
            Id = Guid.NewGuid();
            CreatedOn = DateTime.UtcNow;
            ErrorCount = 0;
        }

        public RestCommandModel(Uri baseUri, string path, long profileId) : this()
        {
            BaseUri = baseUri;
            Path = path;
            ProfileId = profileId;
        }

        public string Hash { get; set; }
        public object CommandInstance { get; set; }
        public string CommandType { get; set; }
        public DateTime CreatedOn { get; set; }
        public DateTime? DispatchedOn { get; set; }
        public bool IsDispatched => DispatchedOn.HasValue;
        public string Error { get; set; }
        public int? ErrorCount { get; set; }

        public Uri BaseUri { get; set; }
        public string Path { get; set; }
        public long ProfileId { get; set; }
        public string Content { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public string Method { get; set; }
        public TimeSpan? Timeout { get; set; }
        public string ScheduleType { get; set; }
        public string ScheduleCronExpression { get; set; }
        public string ScheduleHhMmSs { get; set; }
        public TimeSpan? ScheduleRecurrenceTimespan { get; set; }

        public RestCommandModel WithContent(string content) { Content = content; return this; }
        public RestCommandModel WithHeader(Dictionary<string, string> headers) { Headers = headers; return this; }
        public RestCommandModel WithMethod(string method) { Method = method; return this; }
        public RestCommandModel WithTimeOut(TimeSpan? timeout) { Timeout = timeout; return this; }
        public RestCommandModel WithScheduleType(string scheduleType) { ScheduleType = scheduleType; return this; }

        public RestCommandModel WithSchedulingOptions(string cronExpression, string hhMmSs, TimeSpan? recurrence)
        {
            ScheduleCronExpression = cronExpression;
            ScheduleHhMmSs = hhMmSs;
            ScheduleRecurrenceTimespan = recurrence;
            return this;
        }

        /// <summary>
        /// The queued command as its own type; a stored model gives it back as JSON, which is read
        /// into the type named by CommandType.
        /// </summary>
        public object GetCommandInstance()
        {
            var type = CommandType == null ? null : System.Type.GetType(CommandType);
            if (CommandInstance == null || type == null || type.IsInstanceOfType(CommandInstance))
                return CommandInstance;
            return JToken.FromObject(CommandInstance).ToObject(type);
        }
    }

    public class RestCommandQuery : Common.Queries.PagedQuery
    {
        public string CommandType { get; set; }
        public List<string> CommandTypes { get; set; }
        public DateTime? CreatedAfter { get; set; }
        public DateTime? CreatedBefore { get; set; }
        public bool? Dispatched { get; set; }
        public bool? HasErrors { get; set; }
    }

    public class RestCommandSaveCommand
    {
        public Guid Id { get; set; }
        public Uri BaseUri { get; set; }
        public string Path { get; set; }
        public long? ProfileId { get; set; }
        public string Content { get; set; }
        public Dictionary<string, string> Headers { get; set; }
        public string Method { get; set; }
        public TimeSpan? Timeout { get; set; }
        public string ScheduleType { get; set; }
        public string ScheduleCronExpression { get; set; }
        public string ScheduleHhMmSs { get; set; }
        public TimeSpan? ScheduleRecurrenceTimespan { get; set; }
    }

    public class RestCommandDeleteCommand
    {
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Settings for sending the queued commands: with ExceptionMustBlock a command that keeps
    /// failing, ExceptionRetryThreshold times, holds back the ones queued after it.
    /// </summary>
    public class RestCommandSyncCommand
    {
        public bool ExceptionMustBlock { get; set; }
        public int ExceptionRetryThreshold { get; set; }
    }

    public class RestCommandEnqueuedEvent
    {
        public RestCommandModel RestCommand { get; set; }
    }

    public class RestCommandEnqueuedEvent<T>
    {
        public T Command { get; set; }
    }

    public class RestCommandFailedEvent
    {
        public RestCommandModel RestCommand { get; set; }
        public Exception Exeption { get; set; }
    }

    public class RestCommandProcessedEvent
    {
        public RestCommandModel RestCommand { get; set; }
    }

    public class RestCommandHandlerExceptionEvent
    {
        public Connectivity.IRestApi RestApi { get; set; }
        public Exception Exception { get; set; }
    }
}
