/*
 * Base event that stamps its UTC creation time once at construction.
 */
using System;

namespace Common.Events
{
    public class EventBase : IEvent
    {
        public DateTimeOffset? RaisedAt { get; } = DateTimeOffset.UtcNow;
    }
}
