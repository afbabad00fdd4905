/*
 * Decides whether a failed REST command counts toward its error total. Each exception returned by
 * GetAllExceptions is matched by exact type against a table of network and cancellation failures.
 * If any match's predicate returns true, only the command's error text is updated. Otherwise its
 * ErrorCount also rises by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Contracts.Commands;
using Common.Runtime.ExceptionServices;

namespace Common.Handlers.Commands
{
    public class DefaultRestCommandModelHandlerExceptionHandler
        : IRestCommandModelHandlerExceptionHandler
    {
        /// <summary>
        /// A predicate returning true marks that exception as handled, so it is not counted. Lookup
        /// is by exact runtime type, so a subclass of a listed type does not match.
        /// </summary>
        private Dictionary<Type, Func<Exception,bool>> ExceptionTypeHandlers = new Dictionary<Type, Func<Exception,bool>>
        {
            { typeof(System.Net.Sockets.SocketException), x => true },
            { typeof(System.Net.WebException), x =>
                {
                    var wex = x as System.Net.WebException;
                    // Only an HTTP protocol error whose response is a 500 or 400 is treated as
                    // unhandled. For example, a 404 response, or a failure with no
                    // HttpWebResponse, returns true.
                    if(wex.Status == System.Net.WebExceptionStatus.ProtocolError)
                    {
                        if(wex.Response is System.Net.HttpWebResponse httpResponse)
                        {
                            return !new System.Net.HttpStatusCode [] {
                                System.Net.HttpStatusCode.InternalServerError,
                                System.Net.HttpStatusCode.BadRequest
                            }.Contains(httpResponse.StatusCode);
                        }
                    }
                    return true;
                }
            },
            { typeof(System.Net.Http.HttpRequestException), x => true },
            { typeof(System.Threading.Tasks.TaskCanceledException), x => true },
            { typeof(System.OperationCanceledException), x => true }
        };

        public void HandleException(RestCommandModel command, Exception ex)
        {
            var exceptions = ex.GetAllExceptions();
            var exTypes = exceptions.Select(t => new {type = t.GetType(), exception = t});
            // Intersect keeps only the listed types that occurred. Any then checks each occurrence
            // of those types with its predicate, so one handled occurrence is enough.
            var handledScenario = ExceptionTypeHandlers.Keys.Intersect(exTypes.Select(et => et.type)).Any(exType => exTypes.Any(et => et.type == exType && ExceptionTypeHandlers[exType](et.exception)));
            command.Error = ex.ToFriendlyString();
            if(!handledScenario)
            {
                // ErrorCount grows only for unhandled failures, while Error is overwritten on
                // every call.
                command.ErrorCount = command.ErrorCount + 1;
            }
        }
    }
}
