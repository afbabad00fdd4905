/*
 * Declares a handler for commands of type T whose response type is fixed to CommandResponse. Its
 * constructor only passes the REST service, command repository, event dispatcher and REST API list
 * to the two-parameter base handler.
 */
namespace Common.Handlers.Commands
{
    using System.Collections.Generic;
    using Common.Validation;
    using Common.Events;
    using Common.Json;
    using Common.Commands;
    using Common.Contracts.Connectivity;
    using Common.Contracts.Commands;
    using Common.Cryptography;    
    using Newtonsoft.Json;
    using Common.Services;
    using Newtonsoft.Json.Linq;
    using Common.Collections;

    public class RestCommandHandler<T>  : RestCommandHandler<T, CommandResponse>
    {
        public RestCommandHandler(IRestService restService, IRepository<RestCommandModel> restCommandRepository, IEventDispatcher eventDispatcher, IEnumerable<IRestApi> restApis) :
            base(restService, restCommandRepository, eventDispatcher, restApis)
        {
        }
    }
}
