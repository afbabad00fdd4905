using Common.Contracts.Commands;
using System;

namespace Common.Handlers.Commands
{
    /// <summary>
    /// Defines a handler for exceptions that occur while handling a rest command model
    /// </summary>
    public interface IRestCommandModelHandlerExceptionHandler
    {
        /// <summary>
        /// Handles an exception raised for a command model
        /// </summary>
        /// <param name="commandModel">the command model</param>
        /// <param name="ex">the exception</param>
        void HandleException(RestCommandModel commandModel, Exception ex);
    }
}
