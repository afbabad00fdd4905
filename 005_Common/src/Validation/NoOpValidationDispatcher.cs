using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Common.Validation
{
    public sealed class NoOpValidationDispatcher : IValidationDispatcher
    {
        public IEnumerable<IValidationResult> Validate(object argument) => Enumerable.Empty<IValidationResult>();

        public Task<IEnumerable<IValidationResult>> ValidateAsync(object argument) => Task.FromResult(Validate(argument));
    }
}
