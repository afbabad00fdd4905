/*
 * Creates or updates a stored REST request from a save command. It looks the record up by the
 * command's Id. If none exists, it builds a new model from the command's fields and adds it. If
 * one exists, it changes only the content and then updates it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Contracts.Commands;

namespace Common.Handlers.Commands
{
    public class RestCommandActionHandler : Common.Commands.ICommandHandlerAsync<RestCommandSaveCommand>
    {
         private readonly IRepository<RestCommandModel> _restCommandRepository;
 
        public RestCommandActionHandler( IRepository<RestCommandModel> restCommandRepository)
        {
             _restCommandRepository = restCommandRepository;
        }

        public async Task ExecuteAsync(RestCommandSaveCommand command)
        {
            // No match yields null, which sends the flow to the create branch.
            var model = await _restCommandRepository.FirstOrDefaultAsync(x => x.Id == command.Id);

            if (model == null)
            {
                // A missing ProfileId becomes the default Guid rather than failing.
                model = new RestCommandModel(command.BaseUri, command.Path, command.ProfileId.GetValueOrDefault())
                    .WithContent(command.Content)
                    .WithHeader(command.Headers)
                    .WithMethod(command.Method)
                    .WithTimeOut(command.Timeout)
                    .WithScheduleType(command.ScheduleType)
                    .WithSchedulingOptions(command.ScheduleCronExpression, command.ScheduleHhMmSs, command.ScheduleRecurrenceTimespan);
                // The request keeps the Id it is saved under, so the next save with it updates it.
                if (command.Id != Guid.Empty) model.Id = command.Id;
                
                await _restCommandRepository.AddAsync(model);
            }
            else
            {
                // Only content is edited on an existing record, and a null Content keeps the
                // stored value.
                model.WithContent(command.Content ?? model.Content);
                await _restCommandRepository.UpdateAsync(model);
            }
            

        }

    }
}
