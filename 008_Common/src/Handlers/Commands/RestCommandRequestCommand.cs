/*
 * Wraps a REST request model in a command. Its handler passes the REST service, repository, event
 * dispatcher and REST APIs to a generic base handler typed with CommandResponse. It also exposes
 * the command through the interface that returns ICommandResponse.
 */
using Common.Commands;
using Common.Contracts.Commands;
using Common.Events;
using Common.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Contracts.Connectivity;
namespace Common.Handlers.Commands
{
    public class RestCommandRequestCommand
    {
        public RestCommandModel Model { get; set; }
    }
    public class RestCommandRequestCommandHandler : RestCommandRequestCommandHandler<CommandResponse>,
        ICommandHandlerAsync<RestCommandRequestCommand, ICommandResponse>
    {
        public RestCommandRequestCommandHandler(IRestService restService,
            IRepository<RestCommandModel> restCommandRepository,
            IEventDispatcher eventDispatcher, IEnumerable<IRestApi> restApis) : base(
            restService, restCommandRepository, eventDispatcher, restApis)
        {
        }

        /// <summary>
        /// An explicit implementation cannot be called by simple name, so the ExecuteAsync call
        /// below binds to another member rather than recursing.
        /// </summary>
        async Task<ICommandResponse> ICommandHandlerAsync<RestCommandRequestCommand, ICommandResponse>.ExecuteAsync(
            RestCommandRequestCommand command)
        {
            var result = await ExecuteAsync(command);
            return result;
        }
    }
}
