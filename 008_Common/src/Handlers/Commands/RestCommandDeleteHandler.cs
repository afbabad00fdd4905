/*
 * Deletes a stored REST request by Id. ValidateAsync rejects a missing record and one already
 * dispatched. ExecuteAsync reloads the record and removes it without checking either condition
 * itself.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Contracts.Commands;
using Common.Validation;

namespace Common.Handlers.Commands
{
    public class RestCommandDeleteHandler : Common.Commands.ICommandAndValidationHandlerAsync<RestCommandDeleteCommand>
    {
        private readonly IRepository<RestCommandModel> _repository;

        public RestCommandDeleteHandler( IRepository<RestCommandModel> repository)
        {
             _repository = repository;
        }
        public async Task ExecuteAsync(RestCommandDeleteCommand command)
        {
            var model = await _repository.GetByIdentifierAsync(command.Id);                
            await _repository.RemoveAsync(model);
        }

        /// <summary>
        /// Returns an empty list when the request may be deleted. At most one message is added,
        /// because a missing record is reported before the dispatched flag is read.
        /// </summary>
        public async Task<IEnumerable<IValidationResult>> ValidateAsync(RestCommandDeleteCommand argument)
        {
            List<IValidationResult> validation = new List<IValidationResult>();

            var model = await _repository.GetByIdentifierAsync(argument.Id);
            if (model == null)
            {
                validation.Add(new ValidationResult("Command not found"));
            }
            else if (model.IsDispatched)
            {
                validation.Add(new ValidationResult("Command is already dispatched"));
            }
            return validation;
        }
    }
}
